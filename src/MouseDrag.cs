/*
 * Lets a UI object be dragged with the mouse. During a drag, PosUpdate runs every frame and stores
 * the last frame's mouse movement, reversed, in pos, which OnDrag subtracts from the position.
 * _isMouseDown turns on one frame late, so the first frame only records a start point instead of a
 * jump.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MouseDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    bool _isDrag = false;
    bool _isMouseDown = false;
    Vector3 pos;
    Vector3 lastMousePosition;
    public void OnBeginDrag(PointerEventData eventData)
    {
        pos = Vector3.zero;
        StartCoroutine("PosUpdate");
        _isDrag = true;
        StartCoroutine(OpenIsMouseDown());
    }
    IEnumerator PosUpdate()
    {
        while (true)
        {
            if (_isDrag)
            {
                if (_isMouseDown)
                {
                    pos = lastMousePosition - Input.mousePosition;
                }
                lastMousePosition = Input.mousePosition;
            }
            yield return null;

        }
    }
    IEnumerator OpenIsMouseDown()
    {
        yield return 0;
        _isMouseDown = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position -= pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDrag = false;
        _isMouseDown = false;
        StopCoroutine("PosUpdate");
    }

}
