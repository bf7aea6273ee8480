/*
 * Lazily created single instance holding a table from texture region identifiers to UV sets. The
 * private constructor fills the table once on first access through Instance, and GetUvData then
 * reads from that same table for every caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace solneLor
{
	public class TextureSetHolder
	{
		private static TextureSetHolder _textureSetHolder;

		/// <summary>
		/// Keys are unique; adding a duplicate in the constructor would throw.
		/// </summary>
		private Dictionary<TextUV, UVSet> _uVList = new Dictionary<TextUV, UVSet>();

		/// <summary>
		/// Most entries use the two-integer UVSet form, while WallEndSlopePoint and
		/// RoofTilesTopPoint supply four explicit coordinates. WallEndSlope and FlatRoofMiddle
		/// share the same pair.
		/// </summary>
		private TextureSetHolder()
		{
			_uVList.Clear();
			_uVList.Add(TextUV.GroundFloorWall, new UVSet(0, 0));
			_uVList.Add(TextUV.SecondFloorWall, new UVSet(1, 0));
			_uVList.Add(TextUV.Door_A, new UVSet(0, 1));
			_uVList.Add(TextUV.Door_B, new UVSet(1, 1));
			_uVList.Add(TextUV.Door_C, new UVSet(2, 1));
			_uVList.Add(TextUV.GroundFloorWindow, new UVSet(0, 2));
			_uVList.Add(TextUV.SecondFloorWindow, new UVSet(1, 2));
			_uVList.Add(TextUV.WallEndSlope, new UVSet(3, 2));
			_uVList.Add(TextUV.WallEndSlopePoint, new UVSet(new Vector2(0.751f, 0.5f), new Vector2(0.878f, 0.378f), new Vector2(0.751f, 0.378f), new Vector2(1f, .25f)));
			_uVList.Add(TextUV.RoofTiles, new UVSet(3, 1));
			_uVList.Add(TextUV.RoofTilesTop, new UVSet(3, 0));
			_uVList.Add(TextUV.FlatRoofMiddle, new UVSet(3, 2));
			_uVList.Add(TextUV.RoofTilesTopPoint, new UVSet(new Vector2(0.75f, 0.872f), new Vector2(1, 0.872f),
			                                                new Vector2(0.75f, 1), new Vector2(1, 1)));
			_uVList.Add(TextUV.GarageDoors, new UVSet(0, 3));
			_uVList.Add(TextUV.GarageRoof, new UVSet(1, 3));
			_uVList.Add(TextUV.WallEndSlopeMiddle, new UVSet(3, 3));
		}

		/// <summary>
		/// Creates the instance on the first read and returns that same object afterwards.
		/// </summary>
		public static TextureSetHolder Instance
		{
			get 
			{
				if(_textureSetHolder == null)
				{
					_textureSetHolder = new TextureSetHolder();
				}
				return _textureSetHolder;
			}
		}

		/// <summary>
		/// Uses the indexer, so an identifier missing from the table throws KeyNotFoundException.
		/// </summary>
		internal UVSet GetUvData(TextUV uv)
		{
			return _uVList[uv];
		}
	}

}
