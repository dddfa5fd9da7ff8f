// A plain stand-in for the Unity engine, not a rebuild of it: only the members that src/, the
// example and the tests call. The example does the player's part: it builds the scenes, sends
// the messages, sets the keys and the frame time, and loads the scene asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, private ones too, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public static implicit operator bool(Component component)
        {
            return component != null;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Nothing here rotates, so the object's own axes are the world's; the scale does not
        // change the step.
        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        // A critically damped spring toward target, each axis moved along its exact path for this
        // frame; from rest it is within a tenth of the way after smoothTime.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float rate = 4 / smoothTime;
            return target + new Vector3(Damp(current.x - target.x, ref currentVelocity.x, rate),
                Damp(current.y - target.y, ref currentVelocity.y, rate),
                Damp(current.z - target.z, ref currentVelocity.z, rate));
        }

        private static float Damp(float offset, ref float velocity, float rate)
        {
            float push = (velocity + rate * offset) * Time.deltaTime;
            float decay = MathF.Exp(-rate * Time.deltaTime);
            velocity = (velocity - rate * push) * decay;
            return (offset + push) * decay;
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Orthographic and unrotated, looking along z: viewport x and y run 0 to 1 across the view,
    // z is the depth in front of the camera.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x / (2 * orthographicSize * aspect) + 0.5f,
                offset.y / (2 * orthographicSize) + 0.5f, offset.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect,
                (position.y - 0.5f) * 2 * orthographicSize, position.z);
        }
    }

    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        // No state machine takes triggers here: the last one set stands for the animation shown.
        public string lastTrigger;

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    // There is no sound device: playing is a state, kept until Stop.
    public class AudioSource : Component
    {
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider2D : Component
    {
    }

    // A blank placeholder: the art is not in the repository.
    public class Sprite
    {
        public string name;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0);

        public static Color red => new Color(1, 0, 0);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
    }

    public enum KeyCode
    {
        Space, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        // The example sets the keys held in each frame.
        public static void SetKeys(IEnumerable<KeyCode> keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float Range(float min, float max) => min + (max - min) * generator.NextSingle();
    }

    // Standard error stands in for the player's log.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quitting;

        // The example ends after this frame, as a built player ends.
        public static void Quit()
        {
            quitting = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float maxValue = 1;
        private float current;

        // Held between 0 and maxValue, as the slider holds it.
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, or -1; the example loads it at the end of the frame, so the lines
        // after the call still run.
        public static int pendingScene = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            pendingScene = sceneBuildIndex;
        }
    }
}
