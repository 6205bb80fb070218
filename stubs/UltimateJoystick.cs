// Stand-in for the UltimateJoystick asset: the axes come from the last drag, as the offset from
// the joystick's centre over its radius, each clamped to -1..1; a drag back to the centre lets go.
using UnityEngine;
using UnityEngine.EventSystems;

public class UltimateJoystick : MonoBehaviour, IDragHandler
{
    public float radius = 100f;
    Vector2 axis;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = (eventData.position - (Vector2)transform.position) / radius;
        axis = new Vector2(Mathf.Clamp(offset.x, -1f, 1f), Mathf.Clamp(offset.y, -1f, 1f));
    }

    public float GetHorizontalAxis() => axis.x;
    public float GetVerticalAxis() => axis.y;
}
