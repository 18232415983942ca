using UnityEngine;
using DG.Tweening;


/// <summary>
/// Poker.
/// </summary>
public class PokerMini : MonoBehaviour
{

	protected UISprite img_back   ;
	protected UISprite img_paival ;
	protected UISprite img_dhua   ;

	protected byte realVal		;	
	protected PK_Hua huase 		;	
	protected PK_Val paival    	;	

	protected GameObject  objSelf;
	protected Transform   tranSelf;
	protected Transform   transRoot;

	/// <summary>
	/// Indexed by (int)PK_Hua, so the entry order must follow that enum. Entry 0 belongs to no
	/// suit.
	/// </summary>
	protected static Color[] huaColorArr = new Color[]{
		new Color32(255,255,255,255),   
		new Color32(0,0,0,255),   
		new Color32(158,4,4,255),   
		new Color32(0,0,0,255),   
		new Color32(158,4,4,255),   
		new Color32(0,34,30,255),   
		new Color32(158,4,4,255),  
		new Color32(209,86,0,255),   
	};	
	protected static string[] huaNameArr = new string[]{
		string.Empty, 
		"hei",
		"hong",
		"cao",
		"fang",
		"xwang",
		"dwang",
		"lai" , 
	};	
	/// <summary>
	/// Indexed by (int)PK_Val, so the order must follow that enum. Several values share one sprite
	/// name.
	/// </summary>
	protected static string[] valNameArr = new string[]{
		string.Empty, 
		"1",   
		"2",   
		"3",  
		"4",   
		"5",   
		"6",   
		"7",   
		"8",   
		"9",   
		"10",   
		"11",   
		"12",   
		"13",   
		"1",   
		"2",   
		"14",   
		"15",   
	};
	protected static Vector3[] selectOffset = new Vector3[]{
		new Vector3(0f,0f,0f),
		new Vector3(0f,30f,0f),
	};

	/// <summary>
	/// Gets the real value.
	/// </summary>
	/// <value>The real value.</value>
	public byte RealVal
	{
		get{ return realVal ; }
	}
	
	/// <summary>
	/// Gets the huase.
	/// </summary>
	/// <value>The huase.</value>
	public PK_Hua Huase
	{
		get{ return huase ; }
	}
	
	/// <summary>
	/// Gets the paival.
	/// </summary>
	/// <value>The paival.</value>
	public PK_Val Paival
	{
		get{ return paival ; }
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		objSelf = gameObject ;
		tranSelf = transform ;
		
		// Must run after the caches above, because startInit reads tranSelf and Init uses the
		// sprites startInit found.
		startInit();
		Init();
	}

	/// <summary>
	/// Requires the children root/back, root/paival and root/dahua. A missing one throws here.
	/// </summary>
	protected virtual void startInit()
	{
		transRoot = tranSelf.Find("root");
		img_back   = transRoot.Find("back").GetComponent<UISprite>();
		img_paival = transRoot.Find("paival").GetComponent<UISprite>();
		img_dhua   = transRoot.Find("dahua").GetComponent<UISprite>();
	}


	/// <summary>
	/// Show the specified realval, hua and val.
	/// </summary>
	/// <param name="realval">Realval.</param>
	/// <param name="hua">Hua.</param>
	/// <param name="val">Val.</param>
	public virtual void Show(byte realval, PK_Hua hua , PK_Val val , int index )
	{
		// A zero value means the card shows its back, so all state is reset instead.
		if (realval != 0)
		{
			realVal = realval ;
			paival = val ;
			huase = hua ;

			string huaName = huaNameArr[(int)hua];
			Color huaColor = huaColorArr[(int)hua] ;
			
			string valName = valNameArr[(int)val];
			
			img_back.spriteName = "face";

			img_dhua.spriteName = huaName ;
			img_paival.spriteName = valName ;

			// Red suits get the "-red" variant of the value sprite. Any other suit keeps the plain
			// name set just above.
			if (hua == PK_Hua.h_Hei || hua == PK_Hua.h_Cao || hua == PK_Hua.h_Xiaow || hua == PK_Hua.h_Daw)
			{
				img_paival.spriteName = valName;
			}
			else if (hua == PK_Hua.h_Hong || hua == PK_Hua.h_Fang)
			{
				img_paival.spriteName = valName+"-red";
			}

			// Joker value sprites are tall and narrow (18x52). All others are 28x30.
			if (val == PK_Val.v_joker || val == PK_Val.v_JOKER)
			{
				img_paival.width =18 ;
				img_paival.height = 52;
			}
			else
			{
				img_paival.width =28 ;
				img_paival.height = 30;
			}
			
			
			img_back.enabled = true;
			img_paival.enabled = true;
			img_dhua.enabled = true;
		}
		else
		{
			Init();
		}
		
		setDepth(index);
		
		objSelf.SetActive(true);

	}

	public virtual void setDepth(int index)
	{
		// Each card reserves 8 depth slots, so cards with a higher index draw on top. Index 2
		// gives back 16, value 17 and suit 18.
		int depth = index << 3;
		img_back.depth = depth ++;
		img_paival.depth = depth ++;
		img_dhua.depth = depth ++;
		
	}

	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
		Init();
		objSelf.SetActive(false);
	}


	/// <summary>
	/// Init this instance.
	/// </summary>
	public virtual void Init()
	{
		realVal = 0 ;
		paival = PK_Val.v_Back;
		huase  = PK_Hua.h_None ;
		
		img_back.spriteName = "back";

		img_back.enabled = true;
		img_paival.enabled = false;
		img_dhua.enabled = false;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="PokerMini"/> is visible.
	/// </summary>
	/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
	public bool Visible
	{
		get{ 
			// Reflects only this object's own active flag, not whether its parents are active.
			return objSelf.activeSelf ; 
		}
	}

	/// <summary>
	/// Sets the parent.
	/// </summary>
	/// <param name="trans">Trans.</param>
	public void SetParent(Transform trans)
	{
		// Resets the local transform so the card sits at the parent's origin, whatever its earlier
		// placement.
		tranSelf.parent = trans ;
		tranSelf.localPosition = Vector3.zero ;
		tranSelf.localScale = new Vector3(1,1,1) ;
		tranSelf.localRotation = Quaternion.identity ;
	}
	
	/// <summary>
	/// Move the specified from, to and time.
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="time">Time.</param>
	public void Move(Transform from , Transform to , float time )
	{
		// Below 0.01 s the card jumps straight to the target's world position and local scale
		// instead of tweening.
		if (time < 0.01f)
		{
			tranSelf.position = to.position ;
			tranSelf.localScale = to.localScale ;
		}
		else
		{
			TweenTransform.Begin(gameObject,time,from,to);
		}
	}

	public void FanLaizi(float time)
	{
	
	}

	/// <summary>
	/// Move to the specified toPosition in the given time.
	/// </summary>
	/// <param name="toPosition">To position.</param>
	/// <param name="time">Time.</param>
	public void Move(Vector3 toPosition  , float time )
	{
		if (time < 0.01f)
		{
			tranSelf.localPosition = toPosition ;
		}
		else
		{
			Sequence ceq = DOTween.Sequence();
			ceq.Append(tranSelf.DOLocalMove(toPosition,time));
		}
	}

	
	/// <summary>
	/// Move the specified fromPosition, toPosition and time.
	/// </summary>
	/// <param name="fromPosition">From position.</param>
	/// <param name="toPosition">To position.</param>
	/// <param name="time">Time.</param>
	public void Move(Vector3 fromPosition  , Vector3 toPosition , float time )
	{
		// Places the card at the start first, so the tween always begins from fromPosition.
		tranSelf.localPosition = fromPosition;
		Move(toPosition , time );
	}
	
	/// <summary>
	/// Move the specified fromPosition, toPosition, fromScale, toScale and time.
	/// </summary>
	/// <param name="fromPosition">From position.</param>
	/// <param name="toPosition">To position.</param>
	/// <param name="fromScale">From scale.</param>
	/// <param name="toScale">To scale.</param>
	/// <param name="time">Time.</param>
	public void Move(Vector3 fromPosition  , Vector3 toPosition  , Vector3 fromScale , Vector3 toScale, float time )
	{
		tranSelf.localPosition = fromPosition ; 
		tranSelf.localScale = fromScale ;

		Sequence ceq = DOTween.Sequence();
		ceq.Append(tranSelf.DOLocalMove(toPosition,time));
		// Inserted at time 0 so the scale runs together with the move, not after it.
		ceq.Insert(0f,tranSelf.DOScale(toScale,time));

	}
	
	
	/// <summary>
	/// Moves the scale.
	/// </summary>
	/// <param name="fromScale">From scale.</param>
	/// <param name="toScale">To scale.</param>
	/// <param name="time">Time.</param>
	public void MoveScale(Vector3 fromScale , Vector3 toScale , float time )
	{
		tranSelf.localScale = fromScale ;

		Sequence ceq = DOTween.Sequence();
		ceq.Append(tranSelf.DOScale(toScale,time));
	}
}
