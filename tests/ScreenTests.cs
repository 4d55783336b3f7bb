/*
 * Checks that the material factory returns one cached, named, DontSave material per registered
 * shader, throws for an unregistered one, and destroys its materials on Dispose, so a later Get
 * builds a new one.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShaderAndEmptiesOnDispose()
    {
        Shader.Register("Hidden/Post FX/Blur");
        var factory = new MaterialFactory();
        Material blur = factory.Get("Hidden/Post FX/Blur");
        Assert.Same(blur, factory.Get("Hidden/Post FX/Blur"));
        Assert.Equal("PostFX - Blur", blur.name);
        Assert.Equal(HideFlags.DontSave, blur.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // Unity's overloaded equality reports a destroyed object as null even though this
        // reference still exists.
        Assert.True(blur == null);
        Assert.NotSame(blur, factory.Get("Hidden/Post FX/Blur"));
    }
}
