/*
 * Loads the bible tables once and indexes the main rows by BibleType, so callers can read a row by
 * type or fetch a level row by level number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;

namespace Assets.GameLogic.GameModules.BibleModule
{
	public class BibleModule : IDisposable
	{
		private DataManager<BibleData> _bibleData = new DataManager<BibleData>();
		private DataManager<BibleLevelData> _bibleLevelData = new DataManager<BibleLevelData>();

		private Player _master;
		private int _level;

		private Dictionary<BibleType, BibleData> _dataDict = new Dictionary<BibleType, BibleData>();

		private BibleModule ()
		{
			_dataDict.Clear ();
			_bibleData.Load ("Data/BibleData");
			_bibleLevelData.Load ("Data/BibleLevelData");

			_master = Module<CharacterManager>.Instance.MasterPlayer ();
			_level = (int)_master.GetAttribute (CProto.CONSTANT.Version);

			// Table ids 1 to 16 map to BibleType values 0 to 15. An id with no row leaves that
			// type out of the dictionary.
			for (int i = 0; i < 16; i++)
			{
				BibleData data = _bibleData.GetData ((short)(i+1)) as BibleData;
				if (data != null)
				{
					_dataDict[(BibleType)i] = data;
				}
			}
		}

		public Dictionary<BibleType, BibleData> DataDict
		{
			get{return _dataDict;}
		}

		public void Dispose ()
		{
			_dataDict.Clear ();
		}

		public BibleData GetData(BibleType type)
		{
			// The dictionary indexer throws KeyNotFoundException for a type whose table row was
			// missing.
			return _dataDict[type];
		}

		public BibleLevelData GetLevelData(int level)
		{
            return _bibleLevelData.GetData((short)level) as BibleLevelData;
		}
	}
}
