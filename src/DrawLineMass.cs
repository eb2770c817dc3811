/*
 * Draws mouse lines the same way as DrawLine, with no count, time or screen-area limits. A press
 * creates a line, and holding the button appends points that moved more than 0.1 units. Releasing
 * the button sets the gravity scale of that line's Rigidbody2D to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLineMass : MonoBehaviour
{
    public GameObject LinePrefab, currentline;
    public LineRenderer lineRender;
    public EdgeCollider2D edgeCollider;
    public List<Vector2> fingerPos;
    /// <summary>
    /// The body of the most recently created line. Only this one is changed on release.
    /// </summary>
    public Rigidbody2D myRB2D;

    void Start()
    {
        
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            CreateLineFunc();
        }

        if(Input.GetMouseButton(0))
        {
            Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A button held since before the first press has no line to add to.
            if(fingerPos.Count - 1 > 0 && Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count -1]) > 0.1f)
            {
                // Each point goes to the latest line, whose renderer and collider grow together.
                UpdateLine(tempFingerPos);
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            // Only the line drawn last is given gravity; earlier lines keep the gravity they
            // already had.
            myRB2D.gravityScale = 1;
        }
    }

    void CreateLineFunc()
    {
        currentline = Instantiate(LinePrefab, Vector3.zero, Quaternion.identity);
        lineRender = currentline.GetComponent<LineRenderer>();
        edgeCollider = currentline.GetComponent<EdgeCollider2D>();
        myRB2D = currentline.GetComponent<Rigidbody2D>();
        fingerPos.Clear();
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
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
