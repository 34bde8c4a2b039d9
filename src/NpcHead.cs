/*
 * Shows a boss health bar made of lineNumMax stacked bars, each worth a tenth of the maximum
 * health, with a text giving the number of bars left. It moves off screen when health reaches
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class NpcHead : MonoBehaviour {
	
	public GameObject[] hpLine;
	private float hp;
	private float hpMax;
	private int lineNumMax = 10;
	private float hpLong = 1f;
	private int lineNum;
	private int lineX;
	public GameObject lineNumText;
	private bool inited;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	public void init (int m)
	{
		if(!inited){
			inited = true;
			hpMax = m;
			hp = hpMax;
			// The cast applies to hpMax before the division, so lineX is the health per bar
			// rounded down: a maximum of 1000 gives 100.
			lineX = (int)hpMax/lineNumMax;
			transform.localPosition = new Vector3(0,220,0);
		}
	}
	
	public void setHpLine(int i)
	{
		hp -= i;
		// Example: max 1000, health 750 gives lineNum 7 and hpLong (750 - 700) / 100 = 0.5. Bar 7
		// is half full and bars 8 and 9 are empty.
		lineNum = (int)(lineNumMax*hp/hpMax);
		lineNumText.GetComponent<Text>().text = "×" +lineNum;
		hpLong = (hp - lineNum*hpMax/lineNumMax) / lineX;
		// Bars below lineNum keep the fill they already had.
		for(int t=0;t<lineNumMax;t++)
		{
			if(t == lineNum)
			{
				hpLine[t].GetComponent<Image>().fillAmount = hpLong;
			}else if(t > lineNum)
			{
				hpLine[t].GetComponent<Image>().fillAmount = 0f;
			}
		}
		if(hp <= 0)
		{
			transform.localPosition = new Vector3(0,520,0);
		}
	}
}
