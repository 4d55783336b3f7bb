/*
 * Caches one Material per shader name. Get looks up the shader on first request, builds a material
 * flagged DontSave named from the shader path's last segment, and returns that same instance on
 * later calls. Dispose destroys every cached material and empties the cache, so later Get calls
 * build new ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory ()
        {
            this.m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!this.m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                {
                    // A missing shader throws and caches nothing, so a later call looks it up
                    // again.
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
                }

                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                this.m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in this.m_Materials)
                GraphicsUtils.Destroy(material.Value);

            this.m_Materials.Clear();
        }
    }
}
