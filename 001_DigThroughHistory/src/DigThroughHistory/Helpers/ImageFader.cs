using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DigThroughHistory.Helpers
{
    /// <summary>
    /// Fades the alpha of an image in and out. Kind of like a mini slideshow.
    /// But without any more functionality, except for fading in and out.
    /// </summary>
    public class ImageFader : MonoBehaviour
    {
        [SerializeField] private Image _image = null;

        /// <summary>
        /// Starting fully transparent makes the first Fade(true) always visible as a fade in.
        /// </summary>
        void Awake()
        {
            Color imageColor = _image.color; //Copies image color to adjust it
            imageColor.a = 0.0f; //Sets copy to alpha = 0
            _image.color = imageColor; //Assigns the value to the image
        }

        /// <summary>
        /// Method to fade the image in and out.
        /// </summary>
        /// <param name="active">Active to fade in, inactive to fade out</param>
        public void Fade(bool active)
        {
            if (active)
            {
                // Each call starts a new one-second tween from the current alpha; an earlier fade
                // on the same image is not killed here.
                _image.DOFade(1.0f, 1.0f);
            }
            else
            {
                _image.DOFade(0.0f, 1.0f);
            }
        }
    }
}
