/*
 * Loads game assets from Resources on first request and keeps them in per-kind dictionaries, so
 * later calls with the same key reuse the cached object. Prefab getters return a fresh instance on
 * each call, while meshes, clips, materials and fonts are handed out shared. Sounds are grouped by
 * base name into lists so one variant can be picked at random, and LoadGameSoundFromCache refills
 * those lists from a supplied clip array. Other scripts reach the first instance through the
 * static Self.
 */
using UnityEngine;
using System.Collections.Generic;


public class ResHelper : MonoBehaviour 
{

	Transform mjMesh  ;

	Object mjPrefab ;

	Object pkPrefab ;
	Object pkPrefabMini ;
	Dictionary<sbyte, Mesh> dicMeshes = new Dictionary<sbyte, Mesh>();

	Dictionary<MjAni,AnimationClip> dicAniClip = new Dictionary<MjAni, AnimationClip>();

	Dictionary<MjColor,Material> dicMjMat = new Dictionary<MjColor, Material>();

	Dictionary<int, Object> dicFlgObj = new Dictionary<int, Object>();

	Dictionary<string, Object> dicEffObj = new Dictionary<string, Object>();

	static ResHelper self = null ;
	public static ResHelper Self
	{
		get{ return self ;}
	}

	/// <summary>
	/// The first instance to wake becomes Self; later instances leave it unchanged.
	/// </summary>
	void Awake()
	{
		if (self == null)
		{
			self = this ;
		}
	}

	public Mesh GetMjMesh(sbyte val)
	{
		if (mjMesh == null )
		{
			mjMesh = (Instantiate(Resources.Load("mjPrefabs/mjMeshes")) as GameObject).transform ;
		}

		// The mesh prefab is instantiated only once, and the child named by the number's text is
		// looked up; for example val -3 reads the child "-3".
		if (!dicMeshes.ContainsKey(val))
		{
			dicMeshes.Add(val , mjMesh.Find(val.ToString()).GetComponent<MeshFilter>().mesh) ;
		}

		return dicMeshes[val] ;

	}

	public Majiang GetMajiang()
	{
		if (mjPrefab == null )
		{
			mjPrefab = Resources.Load("mjPrefabs/mj") ;
		}

		return  (Instantiate(mjPrefab) as GameObject).GetComponent<Majiang>() ;
	}

	public Poker GetPoker()
	{
		if (pkPrefab == null )
		{
			pkPrefab = Resources.Load("pkPrefabs/poker") ;
		}
		
		return  (Instantiate(pkPrefab) as GameObject).GetComponent<Poker>() ;
	}

	public PokerMini GetPokerMini()
	{
		if (pkPrefabMini == null )
		{
			pkPrefabMini = Resources.Load("pkPrefabs/pokerMini") ;
		}
		
		return  (Instantiate(pkPrefabMini) as GameObject).GetComponent<PokerMini>() ;
	}
	
	public AnimationClip GetMjAni(MjAni val)
	{
		if (!dicAniClip.ContainsKey(val))
		{
			dicAniClip.Add(val , Resources.Load("Animations/"+val.ToString()) as AnimationClip) ;
		}

		return dicAniClip[val] ;
	}

	public Material GetMjMaterial(MjColor col)
	{
		if (!dicMjMat.ContainsKey(col))
		{
			dicMjMat.Add(col , Resources.Load("mjMaterial/"+col.ToString()) as Material) ;
		}
		
		return dicMjMat[col] ;
	}

	public GameObject GetMjFlg(int flg)
	{
		// A failed load stores null, so a missing flag prefab is not loaded again and this key
		// keeps returning null.
		if (!dicFlgObj.ContainsKey(flg))
		{
			dicFlgObj.Add(flg , Resources.Load("mjPrefabs/flg"+flg)) ;
		}

		if (dicFlgObj[flg] != null)
		{
			return Instantiate(dicFlgObj[flg]) as GameObject ;
		}

		return null ;
	}

	public GameObject GetEffect(string idx)
	{
		if (!dicEffObj.ContainsKey(idx))
		{
			dicEffObj.Add(idx , Resources.Load("mjPrefabs/eff_"+idx)) ;
		}
		
		if (dicEffObj[idx] != null)
		{
			return Instantiate(dicEffObj[idx]) as GameObject ;
		}
		
		return null ;
	}

	Dictionary<string, List<AudioClip>> AllSound = new Dictionary<string, List<AudioClip>>();

	public AudioClip LoadSound(string name)
	{
		if (!AllSound.ContainsKey(name))
		{
			List<AudioClip> lc = new List<AudioClip>();

			// Tries the plain name first; if it is absent, loads name_1, name_2 and name_3 in turn
			// and stops at the first gap, so hu_1 and hu_2 present with hu_3 absent gives two
			// variants.
			AudioClip ac = null;
				ac = Resources.Load("Sound/"+name) as AudioClip;
				if (ac != null)
				{
					lc.Add(ac);
				}
				else
				{
					for (int i = 1; i < 4; i ++)
					{
						ac = Resources.Load("Sound/"+name + "_" + i) as AudioClip;
						if (ac != null)
						{
							lc.Add(ac);
						}
						else
						{
							break;
						}
					}
				}

			AllSound.Add(name , lc);
		}

		int count = AllSound[name].Count;
		if (count == 1)
		{
			return AllSound[name][0];
		}
		else if (count > 1)
		{
			// Integer Random.Range excludes its upper bound, so ran lies between 0 and count-1; an
			// empty cached list returns null on every later call.
			int ran = Random.Range(0 , count);
			return AllSound[name][ran];
		}
		else
		{
			return null;
		}
	}

	public void LoadGameSoundFromCache(Object[] sounds)
	{
		// Drops cached keys that contain an underscore, then files each clip that has one under
		// its name minus the last two characters. For example hu_2 joins the hu list, appending to
		// any list already cached.
		List<string> removeKeys = new List<string>();
		foreach (var st in AllSound.Keys)
		{
			if (st.Contains("_"))
			{
				removeKeys.Add(st);
			}
		}
		foreach (var st in removeKeys)
		{
			AllSound.Remove(st);
		}
		foreach(Object clip in sounds)
		{
			string sd = clip.name;
			if (sd.Contains("_"))
			{
				sd = sd.Substring(0,sd.Length-2);
			}
			if (!AllSound.ContainsKey(sd))
			{
				List<AudioClip> lc = new List<AudioClip>();
				AllSound.Add(sd , lc);
			}
			AllSound[sd].Add(clip as AudioClip);
		}
	}

	public Dictionary<string, Object> AllParticle = new Dictionary<string, Object>();

	public GameObject LoadParticle(string name)
	{
		if (!AllParticle.ContainsKey(name))
		{
			AllParticle.Add(name , Resources.Load("Particle/"+name));
		}

		if (AllParticle[name] != null)
		{
			return Instantiate(AllParticle[name]) as GameObject ;
		}
		
		return null ;
	}

	public Dictionary<string, UIFont> AllFont = new Dictionary<string, UIFont>();
	public UIFont LoadFont(string name)
	{
		if (!AllFont.ContainsKey(name))
		{
			AllFont.Add(name , Resources.Load<UIFont>("Font/"+name));
		}
		

		if (AllFont[name] != null)
		{
			return AllFont[name];
		}

		return null;
	}
}
