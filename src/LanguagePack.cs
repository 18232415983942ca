/*
 * Static helpers that build language keys from a prefix and a numeric code, then look them up in
 * the shared Global_Variable.langPack.
 */
using UnityEngine;

	public class LanguagePack{
		private const string PR_GAME="g_";//GameTip Language Prefix
		private const string PR_GAME_ERROR="g_e_";//GameTip Language Prefix
		private const string PR_ROLE="r_";
		private const string PR_ROLE_ERROR="r_e_";

		public LanguagePack (){
		}

		public static string Tips(string key){
			return Global_Variable.langPack.GetString(key);
		}

		/// <summary>
		/// The key is the prefix followed by the decimal number, so TipsGame(12) looks up "g_12"
		/// and TipsGameError(12) looks up "g_e_12".
		/// </summary>
		public static string TipsGame(int key){
			return Global_Variable.langPack.GetString(PR_GAME+key);
		}
		
		public static string TipsGameError(int key){
			return Global_Variable.langPack.GetString(PR_GAME_ERROR+key);
		}

		public static string TipsRole(int key){
			return Global_Variable.langPack.GetString(PR_ROLE+key);
		}

		public static string TipsRoleError(int key){
			return Global_Variable.langPack.GetString(PR_ROLE_ERROR+key);
		}

	}
