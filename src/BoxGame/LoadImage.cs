/*
 * Loads a sprite by its Resources path and shows it on this GameObject's Image when
 * SetProfileImage is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BoxGame
{
    public class LoadImage : MonoBehaviour
    {
        private Image spriteImage;

        // Use this for initialization
        void Start()
        {
           
        }

        public void SetProfileImage(string imgPath)
        {
            spriteImage = GetComponent<Image>();
            // If no sprite exists at imgPath, Resources.Load returns null and the Image is left
            // without a sprite.
            spriteImage.sprite = Resources.Load<Sprite>(imgPath);
        }
    }
}
