using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simpler drawing version with no line limit, time cap or screen areas; it reads mouse input and
/// touches in Update.
/// </summary>
public class DrawLine2 : MonoBehaviour
{
    public GameObject LinePrefab, currentline;
    public LineRenderer lineRender;
    public EdgeCollider2D edgeCollider;
    public List<Vector2> fingerPos;
    public Light Luz;

    void Start()
    {
        
    }

    
    /// <summary>
    /// The mouse draws only while no finger is down, so a touch that the device also reports as a
    /// mouse press makes one line and not two.
    /// </summary>
    void Update()
    {
        if(Input.GetMouseButtonDown(0) && Input.touches.Length == 0)
        {
            CreateLineFunc();
        }

        if(Input.GetMouseButton(0) && Input.touches.Length == 0)
        {
            Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A button or finger held since before the first press has no line to add to.
            if(fingerPos.Count - 1 > 0 && Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count -1]) > 0.1f)
            {
                UpdateLine(tempFingerPos);
            }
        }



        // Every touch that is still active adds its own position to the current line.
        foreach(Touch touch in Input.touches)
        {
            if(touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled)
            {
                CreateLineFunc2(touch);
            }

            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(touch.position);
                if (fingerPos.Count - 1 > 0 && Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count - 1]) > 0.1f)
                {
                    UpdateLine(tempFingerPos);
                }
            }
        }
    }

    void CreateLineFunc()
    {
        currentline = Instantiate(LinePrefab, Vector3.zero, Quaternion.identity);
        lineRender = currentline.GetComponent<LineRenderer>();
        edgeCollider = currentline.GetComponent<EdgeCollider2D>();
        Luz = currentline.GetComponentInChildren<Light>();
        fingerPos.Clear();
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        lineRender.SetPosition(0, fingerPos[0]);
        lineRender.SetPosition(1, fingerPos[1]);
        edgeCollider.points = fingerPos.ToArray();
    }

    void CreateLineFunc2(Touch touch)
    {
        currentline = Instantiate(LinePrefab, Vector3.zero, Quaternion.identity);
        lineRender = currentline.GetComponent<LineRenderer>();
        edgeCollider = currentline.GetComponent<EdgeCollider2D>();
        Luz = currentline.GetComponentInChildren<Light>();
        fingerPos.Clear();
        fingerPos.Add(Camera.main.ScreenToWorldPoint(touch.position));
        fingerPos.Add(Camera.main.ScreenToWorldPoint(touch.position));
        lineRender.SetPosition(0, fingerPos[0]);
        lineRender.SetPosition(1, fingerPos[1]);
        edgeCollider.points = fingerPos.ToArray();
    }

    void UpdateLine(Vector2 newFingerPos)
    {
        fingerPos.Add(newFingerPos);
        lineRender.positionCount++;
        lineRender.SetPosition(lineRender.positionCount - 1, newFingerPos);
        edgeCollider.points = fingerPos.ToArray();
    }


}
