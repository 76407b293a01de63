using UnityEngine;
using UnityEngine.UI;

namespace JalteNia.Assistant.UI {
    public class PathController : MonoBehaviour {

        public delegate void PathUpdated(string path);

        public event PathUpdated PathUpdatedListener;

        /// <summary>
        /// The path the field shows.
        /// </summary>
        public string FilePath {
            get { return inputField.text; }
            set { inputField.text = value; }
        }

        /// <summary>
        /// Called by the field when the user ends an edit.
        /// </summary>
        public void OnEndEdit (string path) {
            if (PathUpdatedListener != null) {
                PathUpdatedListener (path);
            }
        }

        [SerializeField] InputField inputField;
    }
}
