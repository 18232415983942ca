/*
 * Packs Unity vectors, bounds and 32-bit colors into byte arrays and reads them back from a given
 * offset, so each getBytes overload pairs with a matching ToX reader. Each float takes four bytes
 * in the machine's byte order, as BitConverter gives it. So Vector2, Vector3 and Vector4 take 8,
 * 12 and 16 bytes, Bounds takes 24 and Color32 takes 4.
 */
using System;
using UnityEngine;

	class BitHelper
	{


	public BitHelper()
	{
	}


		public static byte[] getBytes(Vector2 pos)
		{
			byte[] bytes = new byte[8];
			System.BitConverter.GetBytes(pos.x).CopyTo(bytes , 0);
			System.BitConverter.GetBytes(pos.y).CopyTo(bytes , 4);
			return bytes ;
					
		}

		public static Vector2 ToVector2(byte[] buf , int pos)
		{
			Vector2 ret = new Vector2();
			ret.x = BitConverter.ToSingle(buf , pos);
			ret.y = BitConverter.ToSingle(buf , pos + 4);
			return ret ;
		}

		public static byte[] getBytes(Vector3 pos)
		{
			byte[] bytes = new byte[12];

			BitConverter.GetBytes(pos.x).CopyTo(bytes , 0);
			BitConverter.GetBytes(pos.y).CopyTo(bytes , 4);
			BitConverter.GetBytes(pos.z).CopyTo(bytes , 8);
			return bytes ;
		}
		
		public static Vector3 ToVector3(byte[] buf , int pos)
		{
			Vector3 ret = new Vector3();
			ret.x = BitConverter.ToSingle(buf , pos);
			ret.y = BitConverter.ToSingle(buf , pos + 4);
			ret.z = BitConverter.ToSingle(buf , pos + 8);
			return ret ;
		}

		public static byte[] getBytes(Vector4 pos)
		{
			byte[] bytes = new byte[16];
			BitConverter.GetBytes(pos.x).CopyTo(bytes , 0);
			BitConverter.GetBytes(pos.y).CopyTo(bytes , 4);
			BitConverter.GetBytes(pos.z).CopyTo(bytes , 8);
			BitConverter.GetBytes(pos.w).CopyTo(bytes , 12);
			return bytes ;
		}
		
		public static Vector4 ToVector4(byte[] buf , int pos)
		{
			Vector4 ret = new Vector4();
			ret.x = BitConverter.ToSingle(buf , pos);
			ret.y = BitConverter.ToSingle(buf , pos + 4);
			ret.z = BitConverter.ToSingle(buf , pos + 8);
			ret.w = BitConverter.ToSingle(buf , pos + 12);
			return ret ;
		}

		/// <summary>
		/// Writes the center into bytes 0 to 11 and the size into bytes 12 to 23; ToBounds reads
		/// the same order and passes both to the center-and-size constructor.
		/// </summary>
		public static byte[] getBytes(Bounds bound)
		{
			byte[] ret = new byte[24];
			
			getBytes(bound.center).CopyTo(ret , 0);
			getBytes(bound.size).CopyTo(ret , 12);
			
			return ret ;
		}
		
		public static Bounds ToBounds(byte[] bytes ,int pos)
		{
			Bounds ret = new Bounds(ToVector3(bytes , pos) , ToVector3(bytes , pos + 12));
			return ret ;
		}

		/// <summary>
		/// Channel order is alpha, red, green, blue, which ToColor32 mirrors; for example opaque
		/// red (255,0,0,255) becomes the bytes 255,255,0,0.
		/// </summary>
		public static byte[] getBytes(Color32 color)
		{
			byte[] ret = new byte[4];

			ret[0]  = color.a;
			ret[1]  = color.r;
			ret[2]  = color.g;
			ret[3]  = color.b;

			return ret ;
		}
		
		public static Color32 ToColor32(byte[] buf , int pos)
		{
			Color32 ret = new Color32();
			ret.a = buf[pos] ;
			ret.r = buf[pos + 1] ;
			ret.g = buf[pos + 2] ;
			ret.b = buf[pos + 3] ;
			return ret ;
		}

	}
