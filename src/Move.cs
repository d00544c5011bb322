/*
 * Drags a piece with the pointer while GameManeger.gMoveSelected is set, and reports drag state
 * through ConnectPointsWithCubeMesh statics. StartDrag, drag and endDrag bracket one drag.
 */
using UnityEngine;
using System.Collections;

//کد مربوط به حرکت منفی و مثبت دستی
public class Move : MonoBehaviour 
{
	public Vector3 dis;
	private bool mouseRelease = true;
	public bool startDrag = true;
	public bool canWork = true;


	void Update () 
	{

	}

	public void drag ()
	{
		if (GameManeger.gMoveSelected) 
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			if(startDrag)
			{
				startDrag = false;
				// The grab offset is kept for the whole drag, so the piece doesn't jump its centre
				// to the cursor. endDrag re-arms startDrag so the next drag measures it again.
				dis = gameObject.transform.position - pos;
			}
			pos = pos + dis ; 
			pos.z = 0;
			gameObject.transform.position = pos;
		}
	}
	public void StartDrag()
	{
		if (GameManeger.gMoveSelected) 
		{
			if(PlayerPrefs.GetInt("SoundOn")==1)
			{
				SoundManeger.instanse.click.Play();
			}
			StartCoroutine(falsTotalDrag());
		}
		mouseRelease=false;
		ConnectPointsWithCubeMesh.isDraging = true;
		ConnectPointsWithCubeMesh.canTransferTag = false;
	}
	
	bool loop = true;
	/// <summary>
	/// Tints the child images and holds totalDrag true, polling every 0.05 s. It stops once the
	/// piece is over 0.5 units from its start or the pointer is released, then restores the saved
	/// colours. canWork keeps a second run from overlapping.
	/// </summary>
	IEnumerator falsTotalDrag ()
	{
		
		Vector3 pos = gameObject.transform.position;
		loop = true;
		if (canWork)
		{
			UnityEngine.UI.Image[] images = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>();
			Color[] colors = new Color[images.Length];

			for(int i=0;i<images.Length;i++)
			{
				colors[i] = images[i].color;
				images[i].color = new Vector4(1,0.7f,0.7f,1);
			}

			while (loop) 
			{
				
				canWork=false;
				ConnectPointsWithCubeMesh.totalDrag =true;
				
				yield return new WaitForSeconds(0.05f);
				
				if(Vector3.Distance(pos,gameObject.transform.position) > 0.5f || mouseRelease)
				{
					ConnectPointsWithCubeMesh.totalDrag = false;

					for(int i=0;i<images.Length;i++)
					{
						images[i].color = colors[i];
					}

					canWork = true;
					
					loop = false;
				}
			}
		}
	}
	
	
	public void endDrag ()
	{
		mouseRelease=true;
		startDrag = true;
		ConnectPointsWithCubeMesh.canTransferTag = true;
		ConnectPointsWithCubeMesh.isDraging = false;
	}
}
