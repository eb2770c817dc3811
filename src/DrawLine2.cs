using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simpler drawing version with no line limit, time cap or screen areas; it reads mouse input and
/// touches in FixedUpdate.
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
    /// In FixedUpdate, button-down can be missed or seen twice, because it changes per rendered
    /// frame rather than per physics step.
    /// </summary>
    void FixedUpdate()
    {
        if(Input.GetMouseButtonDown(0))
        {
            CreateLineFunc();
        }

        if(Input.GetMouseButton(0))
        {
            Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Before the first press fingerPos may hold no points, and indexing Count-1 would then
            // throw.
            if(Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count -1]) > 0.1f)
            {
                UpdateLine(tempFingerPos);
            }
        }



        // Every touch that is still active adds points from touch 0, so with several fingers down
        // the same position may be checked more than once in a step.
        foreach(Touch touch in Input.touches)
        {
            if(touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled)
            {
                CreateLineFunc2();
            }

            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                Touch touch2 = Input.GetTouch(0);
                Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(touch2.position);
                if (Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count - 1]) > 0.1f)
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

    void CreateLineFunc2()
    {

        Touch touch = Input.GetTouch(0);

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
