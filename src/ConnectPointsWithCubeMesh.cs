/*
 * Lets the player draw wires in world space starting from a named point, and remove them by
 * clicking near one of their segments. click starts a stroke by spawning a child object with a
 * LineRenderer. Update then sets the first vertex at the object named PichName and, while the
 * press lasts, appends the mouse position whenever it has moved far enough, adding a trigger
 * BoxCollider2D tagged "col" for each step. Cut runs on mouse down while
 * GameManeger.gSimChinSelected is set and destroys the whole wire that owns the first nearby
 * collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConnectPointsWithCubeMesh : MonoBehaviour{
    public static bool explore = true;
    public static bool canTransferTag = true;
    public static bool isDraging;
    public GameObject lighting;
    public int harDahbar;

    public static bool totalDrag;
    public GameObject lineObj;
    public string PichName;
    public GameObject empety;
    public Material mat;
    LineRenderer line;
    public bool isMousePressed;
    public List<Vector3> pointsList;
    Vector3 mousePos;
    Vector3 lmousePos;
    public bool canClick;
    public bool firstTime;
    public bool createEtesalAnim;
    public Vector3 animPos;

    public void Awake()
    {
        // First call after 2 seconds, then every 2 seconds; each call clears depend on every
        // Empety whose isSource is false.
        InvokeRepeating("pak", 2, 2);
       
    }
    public void pak()
    {
        Empety[] em = FindObjectsOfType<Empety>();
        for (int i = 0; i < em.Length; i++)
        {
            if (!em[i].GetComponent<Empety>().isSource)
            {
                em[i].GetComponent<Empety>().depend = null;
            }
        }
    }
    public void Start()
    {
        animPos = new Vector3(0,0,0);
    }
    /// <summary>
    /// Each stroke gets a fresh line object and point list, so earlier wires remain in the scene as
    /// separate children.
    /// </summary>
    void Instan()
    {
        lmousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        lineObj = Instantiate(empety);
        lineObj.transform.parent = this.gameObject.transform;
        line = lineObj.AddComponent<LineRenderer>();
        line.material = mat;
        line.SetVertexCount(0);
        line.SetWidth(0.17f, 0.17f);
        line.SetColors(GameManeger.simColor,GameManeger.simColor);
        line.useWorldSpace = true;
        isMousePressed = false;
        pointsList = new List<Vector3>();

    }
    void Update()
    {
        // Narrows the line when its start point's Empety is marked isSmall. This runs every frame
        // and overrides the 0.17 width set in Instan.
        if (GameObject.Find(PichName) && GameObject.Find(PichName).GetComponent<Empety>().isSmall && line)
        {
            line.SetWidth(0.11f, 0.11f);
        }
        if (Input.GetMouseButtonDown(0) && GameManeger.gSimChinSelected)
        {
            Cut();
        }
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        
        // click sets firstTime, so on the first frame of a stroke vertex 0 is anchored at the
        // start object's position, with z forced to 0. lmousePos also moves there, so the distance
        // check below measures from that anchor.
        if (firstTime && line)
        {
            
            Vector3 loc = GameObject.Find(PichName).transform.position;
            loc.z = 0;
            pointsList.Add(loc);
            
            line.SetVertexCount(pointsList.Count);
            line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
            lmousePos = loc;
            firstTime = false;
        }

        // Uses Manhattan distance with a 0.07 threshold. A move from (0,0) to (0.05,0.03) gives
        // 0.08 and adds a point; a move to (0.03,0.03) gives 0.06 and does not.
        if (Mathf.Abs(lmousePos.x - mousePos.x) + Mathf.Abs(lmousePos.y - mousePos.y) > 0.07f)
        {      
            if (isMousePressed)
            {
                SoundManeger.instanse.createSim.Play();
                // The collider is built before lmousePos advances, so it spans the step from the
                // previous point to the current mouse position.
                addColliderToLine();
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

   

    /// <summary>
    /// Compares the newest segment with every earlier one. The segment just before it shares an
    /// endpoint, so the check below never counts it.
    /// </summary>
    bool isLineCollide()
    {
        if (pointsList.Count < 2)
            return false;

        int _count = pointsList.Count - 1;
        myLine[] lines = new myLine[_count];
        if (_count > 1)
        {
            for (int i = 0; i < _count; ++i)
            {
                lines[i].StartPoint = pointsList[i];
                lines[i].EndPoint = pointsList[i + 1];
            }
        }

        for (int i = 0; i < _count - 1; ++i)
        {
            myLine lastLine;
            lastLine.StartPoint = pointsList[pointsList.Count - 2];
            lastLine.EndPoint = pointsList[pointsList.Count - 1];
            if (isLinesIntersect(lines[i], lastLine))
                return true;
        }

        return false;
    }

    bool checkPoints(Vector3 pointA, Vector3 pointB)
    {
        return (pointA.x == pointB.x && pointA.y == pointB.y);
    }
    /// <summary>
    /// Any shared endpoint returns false. Otherwise the method returns whether the two segments'
    /// axis-aligned bounding boxes overlap on both x and y.
    /// </summary>
    bool isLinesIntersect(myLine L1, myLine L2)
    {
        if (checkPoints(L1.StartPoint, L2.StartPoint)
            || checkPoints(L1.StartPoint, L2.EndPoint)
            || checkPoints(L1.EndPoint, L2.StartPoint)
            || checkPoints(L1.EndPoint, L2.EndPoint))
            return false;

        return Mathf.Max(L1.StartPoint.x, L1.EndPoint.x) >= Mathf.Min(L2.StartPoint.x, L2.EndPoint.x)
            && Mathf.Max(L2.StartPoint.x, L2.EndPoint.x) >= Mathf.Min(L1.StartPoint.x, L1.EndPoint.x)
            && Mathf.Max(L1.StartPoint.y, L1.EndPoint.y) >= Mathf.Min(L2.StartPoint.y, L2.EndPoint.y)
            && Mathf.Max(L2.StartPoint.y, L2.EndPoint.y) >= Mathf.Min(L1.StartPoint.y, L1.EndPoint.y);
    }

    struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }

    public void click(string PichName)
    {
        if (GameManeger.gSimSelected)
        {
            this.PichName = PichName;
            firstTime = true;
            Instan();
            isMousePressed = true;
            line.SetColors(GameManeger.simColor, GameManeger.simColor);
        }
    }

    public void release(string PichName)
    {
        this.PichName = PichName;
        isMousePressed = false;
        firstTime = false;
    }

    void addColliderToLine()
    {
        GameObject myLine = new GameObject("Collider");
        BoxCollider2D col = myLine.AddComponent<BoxCollider2D>();
        if (line)
        {
            col.transform.parent = line.transform;
        }
        col.isTrigger = true;
        myLine.tag = "col";
        float lineLength = Vector2.Distance(mousePos, lmousePos);
        // A lighting object is attached to every third collider (harDahbar 0, 3, 6, …) and scaled
        // along y to the step length.
        if (line&&harDahbar%3==0)
        {
            GameObject ligh = Instantiate(lighting);
            ligh.transform.parent = myLine.transform;
            ligh.transform.localScale = new Vector3(0.5f, lineLength, 1);
        }
        harDahbar++;
        col.size = new Vector2(lineLength, 0.2f);
        Vector3 midPoint = (mousePos + lmousePos) / 2;
        col.transform.position = midPoint;
        // The slope magnitude is negated when the step runs down-right or up-left, and Atan turns
        // it into an angle between -90 and 90 degrees. For example, a step of (+1, -1) gives -1,
        // which becomes a rotation of -45.
        float angle = (Mathf.Abs(mousePos.y - lmousePos.y)) / (Mathf.Abs(mousePos.x - lmousePos.x));
        if ((mousePos.y < lmousePos.y && mousePos.x > lmousePos.x) || (lmousePos.y < mousePos.y && lmousePos.x > mousePos.x))
        {
            angle *= -1;
        }
        angle = Mathf.Rad2Deg * Mathf.Atan(angle);
        col.gameObject.transform.Rotate(0, 0, angle);
    }

    public void Cut()
    {
        GameObject[] cub = GameObject.FindGameObjectsWithTag("col");

        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        for (int i = 0; i < cub.Length; i++)
        {
            // A collider counts as clicked if its centre is within 0.2 units of the mouse and its
            // parent's Sims allows destruction. The whole parent line is then destroyed, and the
            // return stops after the first match.
            if (Vector3.Distance(cub[i].transform.position, mousePos) < .2f && cub[i].transform.parent.GetComponent<Sims>().canDestroy)
            {
                if (PlayerPrefs.GetInt("SoundOn") == 1)
                {
                    SoundManeger.instanse.click.Play();
                }
                Destroy(cub[i].transform.parent.gameObject);
                return;
            }
        }
    }
}
