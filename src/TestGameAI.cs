/*
 * Plays the game automatically by watching UI buttons and pressing them for the player. About once
 * a second Update calls Run, which polls seven ButtonObject watchers. When one of them turns
 * active, it raises the static OnBtnShow with its id, and ButtonObject_OnBtnShow either sends
 * OnClick to that button or starts laterChuPai. laterChuPai counts the visible hand tiles into 46
 * slots through getHandsPai, gets a slot from getDachupai, and sends OnPress to a matching tile.
 * Start must run before Update, because the watchers are created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Receives the id that was passed to the ButtonObject constructor.
/// </summary>
public delegate void event_btn_Show(int btnid);

public class TestGameAI : MonoBehaviour
{
	private Transform uiTrans;
	private Transform gameTrans;

	private ButtonObject btnZhuang;
	private ButtonObject btnHu;
	private ButtonObject btnGang;
	private ButtonObject btnPeng;
	private ButtonObject btnGuo;
	private ButtonObject btnDaojs;
	private ButtonObject btnNext;

	private float lasttime=0f;
	/// <summary>
	/// While this is false, Update never polls, so no buttons are pressed and no tiles are
	/// discarded.
	/// </summary>
	private bool flgAiAutoGame = true;

	/// <summary>
	/// Cache of the Majiang components under keyPoint/tHands0, filled in getHandsPai.
	/// </summary>
	private List<Majiang> handspai=new List<Majiang>();

	void Start(){
		uiTrans = GameObject.Find("UIHall").transform;
		gameTrans = GameObject.Find("GameRun").transform;
		// OnBtnShow is static, so this handler stays attached after destruction unless OnDestroy
		// removes it.
		ButtonObject.OnBtnShow+=ButtonObject_OnBtnShow;
		// Ids 1-7 are the values ButtonObject_OnBtnShow switches on; all paths are relative to
		// UIHall.
		btnZhuang=new ButtonObject(uiTrans,1,"Camera/uilazhuang/btnArr/btns/2");
		btnHu=new ButtonObject(uiTrans,2,"Camera/uigameoper/left/btns/3");
		btnGang=new ButtonObject(uiTrans,3,"Camera/uigameoper/left/btns/2");
		btnPeng=new ButtonObject(uiTrans,4,"Camera/uigameoper/left/btns/1");
		btnGuo=new ButtonObject(uiTrans,5,"Camera/uigameoper/left/btns/4");
		btnDaojs=new ButtonObject(uiTrans,6,"Camera/uidaojishi");
		btnNext=new ButtonObject(uiTrans,7,"Camera/uimatchprize/root/btns/Bt_Again");
	}

	void OnDestroy(){
		ButtonObject.OnBtnShow-=ButtonObject_OnBtnShow;
	}

	private void ButtonObject_OnBtnShow (int btnid)
	{
		if(btnid==1){
			btnZhuang.obj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}else if(btnid==2){
			btnHu.obj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}else if(btnid==3){
			// Gang is clicked only while Hu is hidden, and Peng only while Gang is hidden, so Hu
			// takes precedence over Gang and Gang over Peng.
			if(!btnHu.obj.activeSelf){
				btnGang.obj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
			}
		}else if(btnid==4){
			if(!btnGang.obj.activeSelf){
				btnPeng.obj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
			}
		}else if(btnid==6){
			// btnDaojs appearing starts the delayed discard.
			StartCoroutine(laterChuPai());
		}else if(btnid==7){
			btnNext.obj.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator laterChuPai()
	{
		int painum=0;
		sbyte[] paiarr=getHandsPai(out painum);
		// Only counts that leave remainder 2 when divided by 3 go on: 14 leaves 2 and continues,
		// 13 leaves 1 and does nothing.
		if(painum%3==2){
			yield return new WaitForSeconds (1);
			// After the one-second wait the discard is skipped if Hu or Gang has become active.
			if(!btnHu.obj.activeSelf && !btnGang.obj.activeSelf){
				int ret=getDachupai(paiarr);
				if(ret>0){
					foreach(Majiang item in handspai){
						// Presses the first visible tile whose PaiVal equals the chosen slot; when
						// ret is 0, the first visible tile is pressed instead.
						if(item.Visible && item.PaiVal==ret){
							item.gameObject.SendMessage("OnPress",true,SendMessageOptions.DontRequireReceiver);
							break;
						}
					}
				}else{
					foreach(Majiang item in handspai){
						if(item.Visible){
							item.gameObject.SendMessage("OnPress",true,SendMessageOptions.DontRequireReceiver);
							break;
						}
					}
				}
			}
		}
	}

	void Update ()
	{
		if (flgAiAutoGame) {
			// Run fires about once per second; the counter resets to zero, so any time past one
			// second is dropped.
			lasttime += Time.deltaTime;
			if (lasttime > 1f) {
				lasttime = 0f;
				Run ();
			}
		}
	}
	private void Run ()
	{
		btnZhuang.Update();
		btnHu.Update ();
		btnGang.Update ();
		btnPeng.Update();
		btnGuo.Update();
		btnDaojs.Update();
		btnNext.Update();
	}


	private sbyte[] getHandsPai(out int paiNum)
	{
		paiNum=0;
		// Counts go into 46 slots indexed by PaiVal, and tiles with Huase 5 are counted in slot 43
		// whatever their value.
		sbyte[] arr=new sbyte[46];
		Transform mj;
		// The hand is looked up only while the cache is empty, so later changes to the children of
		// tHands0 are not picked up.
		if (handspai.Count==0) {
			mj = gameTrans.FindChild ("keyPoint/tHands0/");
			int childCount = mj.childCount;
			for (var i = 0; i < childCount; i++) 
			{
				handspai.Add(mj.GetChild(i).GetComponent<Majiang> ());
			}
		}

		if (handspai.Count > 0) 
		{
			foreach(Majiang item in handspai)
			{	
				if(item.Visible){
					sbyte tmp=item.PaiVal;
					if(item.Huase==5){
						tmp=43;
					}
					arr[tmp]+=1;
					paiNum++;
				}
			}
		}

		return arr;
	}

	private void ClearABC_AAA(sbyte[] cardString)
	{
		// A 0-99 roll picks the scan direction, so the same hand can lose different sets and
		// getDachupai can give different results between calls.
		int tmp = UnityEngine.Random.Range (0, 100);

		// Slots 1-7 holding three or more are cleared completely, not reduced by three.
		for(int i=1;i<=7;i++){
			if(cardString[i]>2){
				cardString[i]=0;
			}
		}

		// Across slots 10-40 the scan stays on one index while it can still remove a triple (count
		// minus 3) or a run of three adjacent slots centred on it, and moves on only when neither
		// applies; for example, counts of 1 at slots 11, 12 and 13 are removed when the scan
		// reaches 12.
		if (tmp < 50) {
			int i=10;
			while (i<=40) {
				if(cardString[i]>2)
				{
					cardString[i]-=3;
				}else if (cardString[i-1]>0 && cardString[i]>0 && cardString[i+1]>0){
					cardString[i-1]-=1;
					cardString[i]-=1;
					cardString[i+1]-=1;
				}else{i++;}
			}
		}else {
			int i=40;
			while (i>=10) {
				if(cardString[i]>2)
				{
					cardString[i]-=3;
				}else if (cardString[i-1]>0 && cardString[i]>0 && cardString[i+1]>0){
					cardString[i-1]-=1;
					cardString[i]-=1;
					cardString[i+1]-=1;
				}else{i--;}
			}
		}


	}

	private int getPaiOne(sbyte[] tmpString)
	{
		int ret=0;
		int tmp;
		// Each pass below walks these 27 slots in this order and stops at the first match, so
		// earlier entries win ties; every pass reads a window from tmp-2 to tmp+2, which stays
		// within slots 8-42.
		sbyte[] arr=new sbyte[]{10,18,21,29,32,40,
			11,17,22,28,33,39,
			14,25,36,12,16,23,27,34,38,13,15,35,37,24,26};//优先级

		//1-3-7优先
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Pass one: a single whose two neighbours on each side are empty, so counts
				// 0,0,1,0,0 return tmp.
				if(tmpString[tmp-2]==0 && tmpString[tmp-1]==0 && tmpString[tmp]==1 && tmpString[tmp+1]==0 && tmpString[tmp+2]==0){
					ret=tmp;
					break;
				}
			}
		}
		//1-2 / 8-9优先
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Pass two: a single one gap away from two occupied slots, so 1,1,0,1,0 returns
				// tmp+1 and 0,1,0,1,1 returns tmp-1.
				if(tmpString[tmp-2]>0 && tmpString[tmp-1]>0 && tmpString[tmp]==0 && tmpString[tmp+1]==1 && tmpString[tmp+2]==0){
					ret=tmp+1;
					break;
				}else if(tmpString[tmp-2]==0 && tmpString[tmp-1]==1 && tmpString[tmp]==0 && tmpString[tmp+1]>0 && tmpString[tmp+2]>0){
					ret=tmp-1;
					break;
				}
			}
		}
		//5-5孤张
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Pass three: a single with a gap and then one occupied slot beside it, so
				// 0,1,0,2,0 returns tmp-1.
				if(tmpString[tmp-2]==0 && tmpString[tmp-1]==1 && tmpString[tmp]==0 && tmpString[tmp+1]>0 && tmpString[tmp+2]==0){
					ret=tmp-1;
					break;
				}	
				else if(tmpString[tmp-2]==0 && tmpString[tmp-1]>0 && tmpString[tmp]==0 && tmpString[tmp+1]==1 && tmpString[tmp+2]==0){
					ret=tmp+1;
					break;
				}
			}
		}
		//单张5
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Pass four checks only the immediate neighbours: 0,1,0 around tmp returns tmp.
				if(tmpString[tmp-1]==0 && tmpString[tmp]==1 && tmpString[tmp+1]==0 ){
					ret=tmp;
					break;
				}
			}
		}
		//4-6孤张
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Pass five: a single beside a pair, where 0,1,2,0 from tmp-2 returns tmp and
				// 0,2,1,0 returns tmp-1, in both cases the slot that holds the pair.
				if(tmpString[tmp-2]==0 && tmpString[tmp-1]==1 && tmpString[tmp]==2 && tmpString[tmp+1]==0 ){
					ret=tmp;
					break;
				}	
				else if(tmpString[tmp-2]==0 && tmpString[tmp-1]==2 && tmpString[tmp]==1 && tmpString[tmp+1]==0 ){
					ret=tmp-1;
					break;
				}
			}
		}

		// 0 means no pattern matched.
		return ret;
	}

	/// <summary>
	/// Picks the slot to discard by trying fallbacks in order and stopping at the first non-zero
	/// result; paiArr is only read, and all the work happens on the tmpString copy.
	/// </summary>
	private int getDachupai(sbyte[] paiArr){
		int ret=0;
		sbyte tmp=0;
		sbyte[] arr=new sbyte[]{10,18,21,29,32,40,
			11,17,22,28,33,39,
			14,25,36,12,16,23,27,34,38,13,15,35,37,24,26};//优先级
		sbyte[] tmpString=new sbyte[46];
		Array.Copy(paiArr,tmpString,46);
		if (ret == 0) {
			// First choice: the lowest of slots 1-9 that holds exactly one tile.
			for(sbyte i=1;i<10;i++){
				if(tmpString[i]==1){
					ret=i;
					break;
				}
			}
		}
		if (ret == 0) {
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				// Next, an isolated single among the priority slots, using the counts before any
				// sets are removed.
				if(tmpString[tmp-2]==0 && tmpString[tmp-1]==0 && tmpString[tmp]==1 && tmpString[tmp+1]==0 && tmpString[tmp+2]==0){
					ret=tmp;
					break;
				}
			}
		}
		if (ret == 0) {
			// Next, sets are removed at random and getPaiOne searches what remains; if that fails,
			// it retries on a fresh copy.
			ClearABC_AAA (tmpString);
			
			ret = getPaiOne (tmpString);
		}
		if (ret == 0) {
			Array.Copy(paiArr,tmpString,46);
			ret = getPaiOne (tmpString);
		}
		if(ret==0){
			// Next, the first priority slot holding a pair after set removal.
			ClearABC_AAA(tmpString);

			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				if(tmpString[tmp]==2){
					ret=tmp;
					break;
				}
			}
		}
		if(ret==0){
			// Then any pair in slots 1-9, taken from the same set-cleared copy.
			for(int i=1;i<10;i++)
			{
				if(tmpString[i]==2){
					ret=i;
					break;
				}
			}		
		}
		if(ret==0){
			// Then a pair in priority order, using the full counts again.
			Array.Copy(paiArr,tmpString,46);
			for(int i=0;i<27;i++)
			{
				tmp=arr[i];
				if(tmpString[tmp]==2){
					ret=tmp;
					break;
				}
			}		
		}
		if(ret==0){
			// Last resort: the lowest occupied slot from 1 to 40; the result is 0 only when all of
			// those slots are empty.
			for(int i=1;i<=40;i++)
			{
				if(tmpString[i]>0){
					ret=i;
					break;
				}
			}		
		}

		return ret;
	}
}

/// <summary>
/// Watches one UI object by path and raises the shared static OnBtnShow with its id each time the
/// object goes from inactive, or not yet found, to active.
/// </summary>
public class ButtonObject
{
	public GameObject obj;
	public static event event_btn_Show OnBtnShow;
	/// <summary>
	/// Starts false, so an object that is already active when first found fires once.
	/// </summary>
	private bool lastState=false;
	private int btnID;
	private string bthPath=string.Empty;
	private Transform tRoot;

	public ButtonObject (Transform root,int bid,string path)
	{
		bthPath=path;btnID=bid;tRoot=root;
	}

	public bool Update(){
		bool isch=false;
		bool tmp=false;
		// A missing object is looked up again on every call until it is found.
		if(obj==null){
			Transform t=tRoot.FindChild(bthPath);
			if(t!=null){
				obj=t.gameObject;
			}
		}
		if (obj != null) {
						tmp = obj.activeSelf;
						// Fires only on the change to active: staying active does not repeat the
						// event, but hiding and then showing again fires it once more.
						if (tmp && !lastState) {
								if (OnBtnShow != null) 
									OnBtnShow (btnID);
								isch = true;
						}
						lastState = tmp;
				}

		// True exactly when the event condition was met on this call.
		return isch;
	}
}
