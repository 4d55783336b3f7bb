// Stand-ins for the Unity-made add-ons the scripts use (Standard Assets controllers and image effects, the
// post-processing stack, cinematic effects) and two store scripts (UltimateOrbitCamera, RagdollHelper).
// Own code written from the game's calls: the controllers really move; the effects only hold their settings.
using System.Xml;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>Walks the player through its CharacterController from the Horizontal/Vertical axes (run speed
    /// while LeftShift is held) and turns it with Mouse X; while enabled it keeps the camera at its starting
    /// place on the player.</summary>
    [RequireComponent(typeof(CharacterController))]
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5f;
        public float m_RunSpeed = 10f;
        public float m_TurnSpeed = 2f;
        public float m_DrunkTime;
        Transform m_Camera;
        Vector3 m_CameraPosition;

        void Start()
        {
            m_Camera = Camera.main.transform;
            m_CameraPosition = m_Camera.localPosition;
        }

        void Update()
        {
            m_Camera.localPosition = m_CameraPosition;
            Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
            if (m_DrunkTime > 0)
            {
                m_DrunkTime -= Time.deltaTime;
                move += transform.right * Mathf.Sin(Time.time * 3f) * 0.5f;
            }
            float speed = Input.GetKey(KeyCode.LeftShift) ? m_RunSpeed : m_WalkSpeed;
            GetComponent<CharacterController>().Move(move * speed * Time.deltaTime);
            transform.Rotate(0, Input.GetAxis("Mouse X") * m_TurnSpeed, 0);
        }

        /// <summary>Reads Sensitivity from Data/Config.xml into the turn speed.</summary>
        public void UpdateMouseLook()
        {
            var doc = new XmlDocument();
            doc.Load("Data/Config.xml");
            XmlNode node = doc.SelectSingleNode("//Sensitivity");
            if (node != null) m_TurnSpeed = System.Convert.ToSingle(node.InnerText);
        }

        public void NewSprintSpeed(float speed) => m_RunSpeed = speed;

        /// <summary>The walk sways for ten seconds.</summary>
        public void StartDrunk() => m_DrunkTime = 10f;
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>Moves and turns its object along the move vector; a jump lifts it, and it falls back.</summary>
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float m_MoveSpeed = 3f;
        public float m_JumpPower = 6f;
        public float m_Gravity = 20f;
        float m_Ground, m_VerticalSpeed;
        bool m_Airborne;

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            Vector3 flat = new Vector3(move.x, 0, move.z);
            if (flat.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(flat);
            if (jump && !m_Airborne) { m_Airborne = true; m_Ground = transform.position.y; m_VerticalSpeed = m_JumpPower; }
            Vector3 p = transform.position + flat * m_MoveSpeed * Time.deltaTime;
            if (m_Airborne)
            {
                m_VerticalSpeed -= m_Gravity * Time.deltaTime;
                p.y += m_VerticalSpeed * Time.deltaTime;
                if (p.y <= m_Ground) { p.y = m_Ground; m_Airborne = false; }
            }
            transform.position = p;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour { }
    public class MotionBlur : MonoBehaviour { }
    public class VignetteAndChromaticAberration : MonoBehaviour { }
}

namespace UnityStandardAssets.CinematicEffects
{
    public class AntiAliasing : MonoBehaviour { }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile
    {
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel bloom = new PostProcessingModel();
        public PostProcessingModel chromaticAberration = new PostProcessingModel();
        public PostProcessingModel dithering = new PostProcessingModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile = new PostProcessingProfile();
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.DestroyImmediate(obj);
    }
}

/// <summary>While enabled with a target it keeps the camera behind and above the target, orbiting with the
/// mouse axes, looking at it.</summary>
public class UltimateOrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 5f;
    public float xSpeed = 3f, ySpeed = 3f;
    float x, y = 20f;

    void LateUpdate()
    {
        if (target == null) return;
        x += Input.GetAxis("Mouse X") * xSpeed;
        y = Mathf.Clamp(y - Input.GetAxis("Mouse Y") * ySpeed, 5f, 80f);
        Quaternion orbit = Quaternion.Euler(y, target.eulerAngles.y + x, 0);
        transform.position = target.position + orbit * new Vector3(0, 0, -distance);
        transform.LookAt(target);
    }
}

/// <summary>Switches its object between animation and ragdoll: ragdolled turns the Animator off; back on, it
/// sets GetUpFromBack for the get-up animation, as the script does.</summary>
public class RagdollHelper : MonoBehaviour
{
    bool state;
    public bool ragdolled
    {
        get => state;
        set
        {
            bool getUp = state && !value;
            state = value;
            GetComponent<Animator>().enabled = !value;
            if (getUp) GetComponent<Animator>().SetBool("GetUpFromBack", true);
        }
    }

    void LateUpdate() => GetComponent<Animator>().SetBool("GetUpFromBack", false);
}
