/*
 * Draws freehand red lines in world space. click creates a new LineRenderer object next to the
 * empety template and starts recording. Update appends the mouse position whenever it has moved
 * more than 0.07 in x plus y, and release stops appending. No colliders are added and no start
 * point is anchored, so the first vertex is the first mouse position that passes the distance
 * check.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLineInMain : MonoBehaviour {
    public GameObject lineObj;
    public GameObject empety;
    public Material mat;

    LineRenderer line;

    public bool isMousePressed;
    public List<Vector3> pointsList;
    
    Vector3 mousePos;
    Vector3 lmousePos;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        if (line)
        {
            if (Mathf.Abs(lmousePos.x - mousePos.x) + Mathf.Abs(lmousePos.y - mousePos.y) > 0.07f)
            {
                if (isMousePressed)
                {
                    lmousePos = mousePos;
                    if (!pointsList.Contains(mousePos))
                    {
                        pointsList.Add(mousePos);
                        line.SetVertexCount(pointsList.Count);
                        line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
                    }
                }

            }
        }
    }
    void Instan()
    {
        lineObj = Instantiate(empety);
        // Parented to the template's parent with its world position kept, so each line becomes a
        // sibling of the template rather than its child.
        lineObj.transform.SetParent(empety.transform.parent.transform, true);
        line = lineObj.AddComponent<LineRenderer>();
        line.material = mat;
        line.SetVertexCount(0);
        line.SetWidth(0.11f, 0.11f);
        line.SetColors(GameManeger.simColor, GameManeger.simColor);
        line.useWorldSpace = true;
        pointsList = new List<Vector3>();
    }

    public void click(string PichName)
    {
        Instan();
        isMousePressed = true;
        // Replaces the simColor set in Instan, so every line drawn by this component is red.
        line.SetColors(Color.red, Color.red);
    }

    public void release(string PichName)
    {
        isMousePressed = false;
    }
    struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }
}
