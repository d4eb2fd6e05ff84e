using UnityEngine;
using System.Collections;

public class Loadingpage : MonoBehaviour {
	GUITexture loading;
	GameObject bar;
	GUITexture title;
	public TextMesh count;
	public int count1=0;
	
	IEnumerator Start () {
		title = GUIUtils.FindAndFit("title");
		loading = GUIUtils.FindAndFit("loading");
		bar=GameObject.Find("bar");
		// The scene switch runs on a fixed timer, independent of the bar or the counter.
		yield return new WaitForSeconds(1.2f);
		Application.LoadLevel("menu");
	}

	void Update () {
		// Grows at 0.8 per second, so the bar stops growing once it passes scale 1.
		if(bar.transform.localScale.x<=1f){
			bar.transform.localScale+=new Vector3(0.8f*Time.deltaTime,0f,0f);}
		// Adds 4 per frame, so at 30 frames a second it reaches 100% in 25 frames, before the 1.2 s switch.
		if(count1>=100){
			count1=100;
		}else{
			count1+=4;}
		count.text=count1+"%";
	}
}
