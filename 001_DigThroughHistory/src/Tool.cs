/*
 * An asset that holds a cursor texture and turns normalized hotspot offsets into a pixel hotspot
 * for it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Dig Through History/Tool")]
public class Tool : ScriptableObject
{
    [Space]
    [Header("Mouse Cursor & Hotspot Settings")]
    [SerializeField]
    private Texture2D _mouseCursorTexture;

    [Tooltip("Normalized horizontal position within the image that the mouse will click.\nRange between 0 and 1.\n" +
             "0 = left border, 1 = right border.")]
    [Range(0, 1)]
    [SerializeField]
    private float _hotSpotOffsetX;
    [Tooltip("Normalized vertical position within the image that the mouse will click.\nRange between 0 and 1.\n" +
             "0 = top border, 1 = bottom border.")]
    [Range(0, 1)]
    [SerializeField]
    private float _hotSpotOffsetY;

    public Texture2D MouseCursorTexture { get { return _mouseCursorTexture; } }
    public Vector2 MouseCursorHotSpot
    {
        get
        {
            // The offsets scale by the texture size, so the texture must be assigned. For example,
            // a 64x32 texture with offsets 0.5 and 0.25 gives (32, 8).
            float xPos = _mouseCursorTexture.width * _hotSpotOffsetX;
            float yPos = _mouseCursorTexture.height * _hotSpotOffsetY;

            return new Vector2(xPos, yPos);
        }
    }
}
