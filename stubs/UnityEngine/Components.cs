// Stand-in for the Unity engine: the camera, animator, 2D box trigger and body, sprite, audio and UI
// components that src/ calls. Nothing is drawn and no sound is made.
using System.Collections.Generic;

namespace UnityEngine {
    // An orthographic camera that maps the viewport onto the world; main is the scene's first.
    public class Camera : Behaviour {
        public float orthographicSize = 5, aspect = 16f / 9;

        public static Camera main => FindObjectsOfType<Camera>()[0];

        public Vector3 ViewportToWorldPoint(Vector3 viewport) {
            Vector3 p = transform.position;
            return new Vector3(p.x + (viewport.x * 2 - 1) * orthographicSize * aspect, p.y + (viewport.y * 2 - 1) * orthographicSize, p.z + viewport.z);
        }
    }

    // Plays states by name; when a state's clip ends it sends the animation event that the host
    // named for it to the object's scripts.
    public class Animator : Behaviour {
        private readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        private string playing;
        private float played;

        public void AddClip(string state, float length, string endEvent) => clips[state] = (length, endEvent);

        public void Play(string state) {
            playing = state;
            played = 0;
        }

        internal override void Step() {
            if (playing != null && clips.TryGetValue(playing, out var clip) && (played += Time.deltaTime) >= clip.length) {
                playing = null;
                gameObject.Message(clip.endEvent);
            }
        }
    }

    // A trigger box of the given size around the object's position.
    public class Collider2D : Behaviour {
        public Vector3 size = new Vector3(1, 1);
    }

    public class Rigidbody2D : Component {
        public Vector3 velocity;

        internal override void Step() => transform.position += velocity * Time.deltaTime;
    }

    public class SpriteRenderer : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object { }

    // Makes no sound: there is no audio device.
    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour { }
}
