/*
 * Ends the running application whenever OnClick is called; the component holds no state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp {
    public class CloseButtonController : MonoBehaviour {
        public CloseButtonController() {
        }

        public void OnClick() {
            Application.Quit();
        }

    }
}
