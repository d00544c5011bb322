/*
 * Drives one entry of a component menu: its stock count, its label, and a drag that either spawns
 * a component or scrolls the menu. The drag picks its meaning once the pointer has moved over 0.5
 * units. Mostly sideways movement spawns a copy of SourceComponet under Canvas, takes one from
 * count, and then makes the copy follow the pointer. Mostly vertical movement scrolls panelContent
 * on y and blocks spawning for the rest of that drag. stopDrag moves a spawned copy under Holder
 * and resets the per-drag flags.
 */
using UnityEngine;
using UnityEngine.UI;

//کد مربوط به منوی کامپوننت ها
public class PanelComponents : MonoBehaviour
{

	public int count;
	public Text componentCoutText;
	public GameObject SourceComponet;
	public GameObject Canvas;
	public GameObject Holder;
	public GameObject panelContent;
	private Vector3 firsPos;
	private Vector3 lastPos;
	private GameObject component;
	private Vector3 dis;

	private bool canInstantiate = true;
	private bool shoroDrag = true;

	/// <summary>
	/// When the stock is used up (count below 1), the parent's images fade to 0.6 alpha and its
	/// background dims. Otherwise they return to full, and the label is refreshed either way.
	/// </summary>
	public void ChekCount()
	{
		if (count < 1) 
		{
			Image[] s = transform.parent.GetComponentsInChildren<Image>();
			for(int i =0 ; i<s.Length ; i++)
			{
				s[i].color= new Vector4(s[i].color.r,s[i].color.g,s[i].color.b,0.6f);
			}
			transform.parent.GetComponent<Image>().color= new Vector4(0.2f,1,0.6f,0.3f);
		}
		else
		{
			Image[] s = transform.parent.GetComponentsInChildren<Image>();
			for(int i =0 ; i<s.Length ; i++)
			{
				s[i].color= new Vector4(s[i].color.r,s[i].color.g,s[i].color.b, 1);
			}
			transform.parent.GetComponent<Image>().color= new Vector4(0.2f,1,0.6f,0.7f);
		}

		componentCoutText.text = count.ToString();
	}
	
	void Start ()
	{
		ChekCount ();
	
	}

	public void startDrag()
	{
		firsPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		ConnectPointsWithCubeMesh.isDraging=transform;
	}

	public void drag()
	{
		if (component) 
		{
			Vector3 toMove = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			toMove.z = 0;
			component.transform.position = toMove;
		}
		else 
		{
			lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(Vector3.Distance(firsPos , lastPos) > 0.5f)
			{
				float firX = Mathf.Abs(firsPos.x - lastPos.x);

				// For example, moving 0.6 right and 0.2 up gives |dy| 0.2, which is not above |dx|
				// 0.6, so a component spawns. A tie also spawns.
				if( !(Mathf.Abs(firsPos.y - lastPos.y) > firX) &&  canInstantiate)
				{
					if (count > 0) 
					{
						count --;
						ChekCount();
						if(PlayerPrefs.GetInt("SoundOn")==1)
						{
							SoundManeger.instanse.click.Play();
						}
						component = Instantiate (SourceComponet);
						component.transform.SetParent(Canvas.transform , false);
						Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						newPos.z=0;
						component.transform.position = newPos;   
					}
				}
				else
				{
					if(shoroDrag)
					{
						shoroDrag = false;
						dis = panelContent.transform.position - Camera.main.ScreenToWorldPoint (Input.mousePosition);
					}

					canInstantiate = false;
					Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition)  + dis;


					panelContent.transform.position = new Vector3(panelContent.transform.position.x , pos.y , panelContent.transform.position.z);
					return ;
				}
				
			}
			
		}

	}
	
	public void stopDrag()
	{
		if(component)
		{
			component.transform.SetParent(Holder.transform ,false);
		}
		component=null;
		canInstantiate = true;
		shoroDrag = true;
		ConnectPointsWithCubeMesh.isDraging=false;

	}
}
