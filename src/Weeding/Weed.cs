using UnityEngine;

namespace Weed
{
    /// <summary>
    /// A weed on the field: it grows when spawned and is gone once cut.
    /// </summary>
    public class Weed : MonoBehaviour
    {
        public void StartLifeCycle()
        {
            GetComponent<Animator>().SetTrigger("Grow");
        }

        public void OnCut()
        {
            GetComponent<Animator>().SetTrigger("Cut");
            // Removed at once, so the same weed is never counted twice.
            Destroy(gameObject);
        }
    }
}
