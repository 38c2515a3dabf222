/*
 * Sets CameraRotate.imageClicked while the pointer is over this UI element, which allows
 * left-button drags to orbit the camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ImageMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public void OnPointerEnter(PointerEventData eventData)
    {
        CameraRotate.imageClicked = true;
        print("Mouse over image");
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the element clears the flag, so a later left-button drag no longer orbits until
        // the pointer re-enters.
        CameraRotate.imageClicked = false;
        print("Mouse exit image");
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
