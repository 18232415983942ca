/// <summary>
/// Shared enums: HTTP error kinds, match state, mahjong animation and colour states, PK_Hua and
/// PK_Val card codes, particle names, player change kinds and SYSTEMSTATUS stages.
/// </summary>
public enum HTTP_ERROR
{
	NONE = 0,
	HTTP_NETERROR = 1,
	HTTP_SERVERERROR = 2,
	HTTP_REQUSTERROR = 3,
	HTTP_RECIVERERROR = 4,
	/// <summary>
	/// UNKNOWERROR sits at 100, well apart from the 1-4 range of the specific errors.
	/// </summary>
	UNKNOWERROR = 100,
}

public enum MatchState
{
	NULL = 0,
	READY = 1,
	MATCHING = 2,
	OVER = 3,
}

public enum MjAni
{
	mjDaopai = 0,
	mjMoveBeg = 1,
	mjMoveEnd = 2,
	mjNextAni = 3,
	mjStandAni = 4,
	mjStandAni1 = 5,
	mjStandBigAni = 6,
	mjTurnOverAni = 7,
	mjPupai = 8,
}

public enum MjColor
{
	normal = 0,
	select = 1,
	active = 2,
	unclick = 3,
}

public enum PK_Hua
{
	h_None = 0,
	h_Hei = 1,
	h_Hong = 2,
	h_Cao = 3,
	h_Fang = 4,
	h_Xiaow = 5,
	h_Daw = 6,
	h_Laizi = 7,
}

public enum PK_Val
{
	/// <summary>
	/// v_Back is 0 and v_2 to v_10 equal their face numbers, so (int)PK_Val.v_7 is 7; v_A is 14,
	/// above v_K at 13.
	/// </summary>
	v_Back = 0,
	v_1 = 1,
	v_2 = 2,
	v_3 = 3,
	v_4 = 4,
	v_5 = 5,
	v_6 = 6,
	v_7 = 7,
	v_8 = 8,
	v_9 = 9,
	v_10 = 10,
	v_J = 11,
	v_Q = 12,
	v_K = 13,
	v_A = 14,
	v_Z = 15,
	v_joker = 16,
	v_JOKER = 17,
}

public enum ParticleName
{
	_ps_Lihgt0 = 0,
	_ps_UpSnow = 1,
	_ps_SpreadSnow = 2,
	_ps_halo0 = 3,
	bo_1 = 4,
	bo_2 = 5,
	bo_3 = 6,
	donghuaguang = 7,
	shanguang = 8,
	xingxing = 9,
	zi = 10,
	jdt_beng = 11,
	Bt_eff = 12,
}

public enum PlayerChangedType
{
	/// <summary>
	/// These values reach listeners as the second argument of Event_DeskPlayerChanged.
	/// </summary>
	InDesk = 0,
	OutDesk = 1,
	GetName = 2,
	Ready = 3,
	UpdateInfo = 4,
	UpdateRank = 5,
	UpdateRankInGame = 6,
	UpdateCrit = 7,
	Reconnet = 8,
}

public enum SYSTEMSTATUS
{
	NOLOGINROLE = 0,
	LOGINROLE = 1,
	INROLE = 2,
	ROLETOGAME = 3,
	INGAME = 4,
	INDESK = 5,
	GAMETOROLE = 6,
}
