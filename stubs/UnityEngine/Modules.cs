// Stand-in for the engine's modules that src/ uses beside the core: UI, EventSystems, AI (the
// navigation agent), Networking (answered from a local folder, never the network) and
// SceneManagement. Only the members that src/ and the host call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Button : Behaviour {
        public bool interactable = true;
        public Action onClick;
    }

    public class Slider : Behaviour {
        public float value;
        public float maxValue = 1;
    }

    public class GraphicRaycaster : Behaviour {
        public void Raycast(EventSystems.PointerEventData eventData, List<EventSystems.RaycastResult> resultAppendList) {
            if (Engine.pointed != null && Engine.pointed.activeInHierarchy) {
                resultAppendList.Add(new EventSystems.RaycastResult { gameObject = Engine.pointed });
            }
        }
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : Behaviour {
    }

    public class PointerEventData {
        public Vector2 position;
        public Vector2 delta;
        public GameObject pointerDrag;

        public PointerEventData(EventSystem eventSystem) {
        }
    }

    public struct RaycastResult {
        public GameObject gameObject;
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IBeginDragHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler {
        void OnDrop(PointerEventData eventData);
    }
}

namespace UnityEngine.AI {
    /// <summary>
    /// Moves its object straight toward the destination at its speed; hasPath stays true until it
    /// arrives.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour {
        public float speed = 3.5f;
        private Vector3 destination;

        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target) {
            destination = target;
            hasPath = true;
            return true;
        }

        private void Update() {
            if (hasPath) {
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
                hasPath = !transform.position.Equals(destination);
            }
        }
    }
}

namespace UnityEngine.Networking {
    /// <summary>
    /// Stands in for the content server: a request is answered from the file named at the end of
    /// its URL in contentFolder (the setting CONTENT_FOLDER, else content/ beside the program); a
    /// missing file fails as a request without network does, with an empty body.
    /// </summary>
    public class UnityWebRequest : IDisposable {
        public enum Result { InProgress, Success, ConnectionError }

        public static string contentFolder = Environment.GetEnvironmentVariable("CONTENT_FOLDER") ?? Path.Combine(AppContext.BaseDirectory, "content");

        public readonly DownloadHandler downloadHandler = new DownloadHandler();
        public Result result { get; private set; }
        private string url;

        public static UnityWebRequest Get(string uri) {
            return new UnityWebRequest { url = uri };
        }

        public AsyncOperation SendWebRequest() {
            string file = Path.Combine(contentFolder, Path.GetFileName(new Uri(url).AbsolutePath));
            bool found = File.Exists(file);
            downloadHandler.text = found ? File.ReadAllText(file) : "";
            result = found ? Result.Success : Result.ConnectionError;
            return new AsyncOperation();
        }

        public void Dispose() {
        }
    }

    public class DownloadHandler {
        public string text;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The scene that Engine registered under that name replaces this one at the end of the
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Engine.nextScene = sceneName;
        }
    }
}
