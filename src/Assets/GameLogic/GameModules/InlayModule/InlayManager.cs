/*
 * Client-side handling of gem inlay (mosaic slots), equipment refining and gem-piece combining.
 * Public methods build request packets and send them on the main connection. Private handlers,
 * registered in the constructor, decode the server replies. Refine, slot unlock, place, stone
 * upgrade and piece combine requests are each gated by a flag that is cleared when the request is
 * sent and set again only inside that reply's handler, so repeat calls are dropped while a reply
 * is outstanding. Refine progress and piece counts are cached from server messages. The refine
 * table loaded at construction backs the key, name and icon lookups.
 */
using System;
using System.Collections.Generic;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.MessageModule;
using Assets.GameLogic.GameModules.PackModule;
using CProto;
using UnityEngine;

namespace Assets.GameLogic.GameModules.InlayModule
{
	/// <summary>
	/// 镶嵌管理器,顺便处理冶炼
	/// </summary>
	public class InlayManager : IDisposable
	{
		/// <summary>
		/// Signature of the handlers attached to OnPieceCntChangeEvent; it takes no arguments, so
		/// subscribers read the new counts through DiamondPieceCount.
		/// </summary>
		public delegate void OnPieceCntChangeDelegate();

		/// <summary>
		/// Raised through FirePieceCntChangeEvent after a count reply has overwritten all six
		/// cached piece counts.
		/// </summary>
		public event OnPieceCntChangeDelegate OnPieceCntChangeEvent;

		/// <summary>
		/// Refine table, loaded once in the constructor; the item-ID lookups below scan all of its
		/// keys linearly.
		/// </summary>
		private DataManager<RefineData> _refineData = new DataManager<RefineData>();

		/// <summary>
		/// Ratio of the perfect count to the current cycle's threshold, recomputed on each
		/// ROLE_MOSAIC_SC message.
		/// </summary>
		private float _refineProcess;

		/// <summary>
		/// An absolute deadline on the Time.realtimeSinceStartup clock, not a count of remaining
		/// seconds.
		/// </summary>
		private float _leftTime;

		/// <summary>
		/// Request gates: each is cleared when its request is sent and set again by the matching
		/// reply handler.
		/// </summary>
		private bool _canRefine;

		private bool _canPlace;

		private bool _canUnlock;

		/// <summary>
		/// These two gates start open through their initializers, while the three above are opened
		/// in the constructor.
		/// </summary>
		private bool _canRequestUpgradePiece = true;

		private bool _canRequestUpgradeDiam = true;

		/// <summary>
		/// Piece counts stay 0 until the first ROB_GEM_CNT_SC reply arrives; they are only ever
		/// replaced as a set.
		/// </summary>
		private int _greenPiece;

		private int _bluePiece;

		private int _purplePiece;

		private int _goldPiece;

		private int _orangePiece;

		private int _redPiece;

		public float RefineProcess
		{
			get { return _refineProcess; }
		}

		public float LeftTime
		{
			get { return _leftTime; }
		}

		private InlayManager()
		{


			//精炼成功返回
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.EQUIP_REFINE_SC, OnEquipRefine);

			//完美次数改变,完美次数时间改变
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.ROLE_MOSAIC_SC, OnRoleMosaic);
			//镶嵌解锁成功/失败返回
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.MOSAIC_AVAIL_SC, OnMosaicAvail);
			//镶嵌镶嵌成功/失败返回
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.MOSAIC_PLACE_SC, OnMosaicPlace);
			//合成指定等级的宝石成功/失败返回
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.MOSAIC_UPGRADESTONE_SC, OnMosaicUpgradeStone);

			//返回宝石碎片数量
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.ROB_GEM_CNT_SC, OnRequestPieceCnt);
			//合成宝石碎片
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.ROB_GEM_COMBINE_SC, OnCombineDiamondPiece);

			// GetDataKeyByItemID, GetRefineData, GetDiamondName and GetIconByKey all read this
			// table, so it must be loaded before any of them is called.
			_refineData.Load("Data/RefineData");

			// Opens the remaining gates so the first refine, place and unlock requests can go out.
			_canRefine = true;
			_canPlace = true;
			_canUnlock = true;

		}

		/// <summary>
		/// 释放
		/// </summary>
		public void Dispose()
		{

			// Each handler must be unregistered with the same method it was registered with, or
			// the connection keeps calling into a disposed manager.
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.EQUIP_REFINE_SC, OnEquipRefine);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.ROLE_MOSAIC_SC, OnRoleMosaic);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.MOSAIC_AVAIL_SC, OnMosaicAvail);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.MOSAIC_PLACE_SC, OnMosaicPlace);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.MOSAIC_UPGRADESTONE_SC, OnMosaicUpgradeStone);

			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.ROB_GEM_CNT_SC, OnRequestPieceCnt);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.ROB_GEM_COMBINE_SC, OnCombineDiamondPiece);
		}

		/// <summary>
		/// 提示钻石获得
		/// </summary>
		/// <param name="obj"></param>
		public void HintNewDiamond(PackObject obj)
		{
			// Only an ItemObj whose data type is 4 raises client message 6; other pack objects and
			// item types produce no hint.
			var item = obj as ItemObj;
			if (item != null && item.Data.type == 4)
			{
				Module<MessageModule.MessageModule>.Instance.OnClient(6);
			}
		}


		/// <summary>
		/// 精炼的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnEquipRefine(ref byte[] data, int msgLen)
		{
			// The gate is reopened before decoding, so the next refine can be sent whatever result
			// code comes back.
			_canRefine = true;
			CMD_EQUIP_REFINESC cd = new CMD_EQUIP_REFINESC();
			cd.Decode(ref data, 0, msgLen);

			// Only the item-counter and exception codes are shown to the player; any other result,
			// including success, shows nothing here.
			if (cd.m_bResult == (int) ERROR_REFINESYS.REFINE_ITEMCOUNTER)
			{
				UIMsgCenter.Notify(Localization.GetString("inlay_refine_error"),false);
			}
			else if (cd.m_bResult == (int) ERROR_REFINESYS.EXCEPTION)
			{
				UIMsgCenter.Warning("EquipRefine Exception");
			}

		}

		/// <summary>
		/// 完美次数的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnRoleMosaic(ref byte[] data, int msgLen)
		{
			CMD_ROLE_MOSAICSC cd = new CMD_ROLE_MOSAICSC();
			cd.Decode(ref data, 0, msgLen);

			// The cast to float comes before the division, so this is not integer division: with
			// an init value of 10, a step of 5, a cycle of 2 and a perfect count of 6, the result
			// is 6 / (10 + 5*2) = 0.3.
			_refineProcess = (float) cd.m_cPerfectCnt/(GameDefines.CSConfig.refineInitVal + (GameDefines.CSConfig.refineStep*cd.m_cPerfectCycle));
			// Turns the remaining seconds into a deadline: 30 seconds left at a realtime of 100
			// gives 130, and the UI can subtract the current time from it.
			_leftTime = cd.m_dwPerfectLeftTime + Time.realtimeSinceStartup;

			// With no inlay UI open, the values are only cached and stay readable through
			// RefineProcess and LeftTime.
			if(InlayUI.Instance!=null)
			{
				InlayUI.Instance.RefreshProcessBar(_refineProcess,_leftTime);
			}

		}

		/// <summary>
		/// 镶嵌解锁的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnMosaicAvail(ref byte[] data, int msgLen)
		{
			// Reopened first so every path below, including early returns on errors, allows
			// another unlock request.
			_canUnlock = true;
			CMD_MOSAIC_AVAILSC cd = new CMD_MOSAIC_AVAILSC();
			cd.Decode(ref data, 0, msgLen);

			// Only AVAIL_ERROR stops here; other non-OK codes still go on to locate the equipment
			// but skip the slot update further down.
			if (cd.m_cResult == (int) ERROR_MOSAICSYS.AVAIL_ERROR)
			{
				UIMsgCenter.Notify(Localization.GetString("inlay_unlock_error"),false);
				return;
			}


			EquipObj equip = null;
			// The body-wear container type is looked up in the item bag's container; any other
			// type is a worn slot on the master player or on a buddy with the given role ID.
			if (cd.m_bConType == (int) CONTAINER_TYPE.CONTAINER_TYPE_BODYWEAR)
			{
				equip = Module<ItemBag>.Instance.Container.GetObject(cd.m_bConPos) as EquipObj;
			}
			else
			{
				var player = Module<CharacterManager>.Instance.MasterPlayer();
				// When the role ID is not the master's, the equipment must belong to a buddy; if
				// no buddy has that ID, the reply is logged and dropped.
				if(player.RoleDynamicInfo.m_dwRoleID!=cd.m_dwObjectID)
				{
					player = Module<BuddyManager>.Instance.BuddyTeam.GetBuddyByRoleID(cd.m_dwObjectID);
					if(!player)
					{
						Debug.LogError("Equip avail, receive data error.");
						return;
					}
				}
				if(player)
				{
					equip = player.WearContainer.GetObject(cd.m_bConPos) as EquipObj;	
				}
			}
			// Reached when the slot is empty or holds something that is not an EquipObj.
			if (equip == null)
			{
				Debug.LogError("Equip avail, receive data error.");
				return;
			}

			//服务器未返回错误才修改，错误时服务器是返回了镶嵌插槽数量从0到6的，所有不能修改
			if (cd.m_cResult == (int) ERROR_MOSAICSYS.AVAIL_OK)
			{
				// Rebuilds the slot array at the new size while keeping the length field equal to
				// it, because MosaicLock sizes its packet from that field. Existing slots are
				// copied by index and new ones start empty: going from 2 to 3 slots keeps slots 0
				// and 1 and creates slot 2. If the count shrinks, the trailing slots are dropped.
				equip.m_stMosaicItems_arraylen = cd.m_availCount;

				var temp = equip.m_stMosaicItems;
				equip.m_stMosaicItems = new MosaicItemObj[cd.m_availCount];
				for (int i = 0; i < cd.m_availCount; i++)
				{
					if (i < temp.Length)
					{
						equip.m_stMosaicItems[i] = temp[i];
					}
					else
					{
						equip.m_stMosaicItems[i] = new MosaicItemObj();
					}
				}

				if (InlayUI.Instance != null)
				{
					InlayUI.Instance.RefreshView();
				}
			}



		}

		/// <summary>
		/// 镶嵌的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnMosaicPlace(ref byte[] data, int msgLen)
		{
			// Reopened before decoding so a failed placement does not block later ones.
			_canPlace = true;
			CMD_MOSAIC_PLACESC cd = new CMD_MOSAIC_PLACESC();
			cd.Decode(ref data, 0, msgLen);

			// No local equipment state is changed by this handler; only the error case produces a
			// message.
			if (cd.m_cResult == (int) ERROR_MOSAICSYS.PLACE_ERROR)
			{
				UIMsgCenter.Warning(Localization.GetString("mosaicplace_exception"));
			}

		}

		/// <summary>
		/// 宝石转换的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnMosaicExchangeStone(ref byte[] data, int msgLen)
		{
			CMD_MOSAIC_EXCHANGESTONESC cd = new CMD_MOSAIC_EXCHANGESTONESC();
			cd.Decode(ref data, 0, msgLen);

			if (cd.m_cResult != (int) ERROR_MOSAICSYS.EXCHANGESTONE_OK)
			{
				if (InlayUI.Instance != null)
				{
				}
			}

		}

		/// <summary>
		/// 合成宝石的网络消息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnMosaicUpgradeStone(ref byte[] data, int msgLen)
		{
			// Reopens the upgrade gate whatever the outcome.
			_canRequestUpgradeDiam = true;
			CMD_MOSAIC_UPGRADESTONESC cd = new CMD_MOSAIC_UPGRADESTONESC();
			cd.Decode(ref data, 0, msgLen);

			// Success, not enough stones and no free slot each map to a message; any other code is
			// silent.
			if(cd.m_cResult == (int) ERROR_MOSAICSYS.UPGRADESTONE_OK)
			{
				UIMsgCenter.Notify(Localization.GetString("inlay_assemblesuc"), false);
			}
			else if (cd.m_cResult == (int) ERROR_MOSAICSYS.UPGRADESTONE_NOSTONE)
			{
				UIMsgCenter.Warning(Localization.GetString("inlay_assemblenoenough"));
			}
			else if(cd.m_cResult == (int) ERROR_MOSAICSYS.UPGRADESTONE_NOSLOT)
			{
				UIMsgCenter.Warning(Localization.GetString("inlay_assemblenoroom"));
			}

		}

		/// <summary>
		/// 返回碎片数量
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnRequestPieceCnt(ref byte[] data, int msgLen)
		{
			// All six counts are replaced from the reply before the event fires, so subscribers
			// never see a partial update.
			CMD_ROB_GEM_CNTSC cd = new CMD_ROB_GEM_CNTSC();
			cd.Decode(ref data, 0, msgLen);

			_greenPiece = cd.m_dwGreenGemCnt;
			_bluePiece = cd.m_dwBlueGemCnt;
			_purplePiece = cd.m_dwPurpleGemCnt;
			_goldPiece = cd.m_dwGoldGemCnt;
			_orangePiece = cd.m_dwOrangeGemCnt;
			_redPiece = cd.m_dwRedGemCnt;

			FirePieceCntChangeEvent();
		}

		/// <summary>
		/// 合成宝石碎片
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnCombineDiamondPiece(ref byte[] data, int msgLen)
		{
			// Reopens the combine gate whatever the outcome.
			_canRequestUpgradePiece = true;
			CMD_ROB_GEM_COMBINESC cd = new CMD_ROB_GEM_COMBINESC();
			cd.Decode(ref data, 0, msgLen);

			// Result 0 means success and 1 means failure; any other value shows no message.
			if (cd.m_dwResult == 0)
			{
				UIMsgCenter.Notify(Localization.GetString("inlay_com_suc"), false);
			}
			else if(cd.m_dwResult==1)
			{
				UIMsgCenter.Warning(Localization.GetString("inlay_com_fail"));
			}
		}

		/// <summary>
		/// 精炼
		/// </summary>
		/// <param name="roleID"></param>
		/// <param name="isRole"></param>
		/// <param name="obj"></param>
		/// <param name="useStone"></param>
		public void EquipRefine(uint roleID, bool isRole, EquipObj obj, bool useStone)
		{
			// While a refine reply is outstanding, further calls are silently ignored.
			if (_canRefine)
			{
				_canRefine = false;

				CMD_EQUIP_REFINECS cd = new CMD_EQUIP_REFINECS();
				cd.m_dwObjectID = roleID;
				// isRole selects the role-wear container and otherwise the body-wear container;
				// MosaicLock and MosaicAvail use the same mapping.
				cd.m_bConType = isRole ? (byte) CONTAINER_TYPE.CONTAINER_TYPE_ROLE_WEAR : (byte) CONTAINER_TYPE.CONTAINER_TYPE_BODYWEAR;
				cd.m_bConPos = obj.Pos;
				// The flag is sent as a byte: 1 for true, 0 for false.
				cd.m_bUseRefineStone = (byte) (useStone ? 1 : 0);
				cd.Cmd = C2SPROTO.EQUIP_REFINE_CS;

				GameOnlineManager.MainConnection.SendMsg(cd);
			}

		}

		/// <summary>
		/// 解锁
		/// </summary>
		/// <param name="roleID"></param>
		/// <param name="isRole"></param>
		/// <param name="obj"></param>
		public void MosaicLock(uint roleID, bool isRole, EquipObj obj)
		{

			// Not gated: every call sends a packet, with or without a prior reply.
			CMD_MOSAIC_LOCKCS cd = new CMD_MOSAIC_LOCKCS();

			// One lock byte per slot, taken in slot order. The length comes from
			// m_stMosaicItems_arraylen, which OnMosaicAvail keeps equal to the array length.
			var temp = new byte[obj.m_stMosaicItems_arraylen];
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = obj.m_stMosaicItems[i].m_cLock;
			}

			cd.m_lock = temp;
			cd.m_lock_arraylen = (short) temp.Length;

			cd.m_dwObjectID = roleID;
			cd.m_bConType = isRole ? (byte) CONTAINER_TYPE.CONTAINER_TYPE_ROLE_WEAR : (byte) CONTAINER_TYPE.CONTAINER_TYPE_BODYWEAR;
			cd.m_bConPos = obj.Pos;
			cd.Cmd = C2SPROTO.MOSAIC_LOCK_CS;

			GameOnlineManager.MainConnection.SendMsg(cd);
		}

		/// <summary>
		/// 镶嵌插槽解锁
		/// </summary>
		/// <param name="roleID"></param>
		/// <param name="isRole"></param>
		/// <param name="obj"></param>
		public void MosaicAvail(uint roleID, bool isRole, EquipObj obj)
		{
			// Ignored while an unlock reply is outstanding; OnMosaicAvail reopens the gate.
			if (_canUnlock)
			{
				_canUnlock = false;

				CMD_MOSAIC_AVAILCS cd = new CMD_MOSAIC_AVAILCS();
				cd.m_dwObjectID = roleID;
				cd.m_bConType = isRole ? (byte) CONTAINER_TYPE.CONTAINER_TYPE_ROLE_WEAR : (byte) CONTAINER_TYPE.CONTAINER_TYPE_BODYWEAR;
				cd.m_bConPos = obj.Pos;
				cd.Cmd = C2SPROTO.MOSAIC_AVAIL_CS;

				GameOnlineManager.MainConnection.SendMsg(cd);
			}
		}

		/// <summary>
		/// 镶嵌
		/// </summary>
		/// <param name="roleID"></param>
		/// <param name="equipPos"></param>
		/// <param name="mosaicPos"></param>
		/// <param name="itemPos"></param>
		public void MosaicPlace(uint roleID, byte equipPos, byte mosaicPos, byte itemPos)
		{
			// equipPos addresses the wear container, mosaicPos the slot on that equipment, and
			// itemPos the bag position of the gem; no container type is sent.
			if (_canPlace)
			{
				_canPlace = false;
				CMD_MOSAIC_PLACECS cd = new CMD_MOSAIC_PLACECS();
				cd.m_dwObjectID = roleID;
				cd.m_bWearConPos = equipPos;
				cd.m_bMosaicPos = mosaicPos;
				cd.m_bBagConPos = itemPos;
				cd.Cmd = C2SPROTO.MOSAIC_PLACE_CS;

				GameOnlineManager.MainConnection.SendMsg(cd);
			}
		}

		/// <summary>
		/// 1 镶嵌物品转换
		/// </summary>
		/// <param name="baseID"></param>
		/// <param name="isAllToExchange"></param>
		public void MosaicExchangeStone(uint baseID, bool isAllToExchange)
		{
			// Not gated. isAllToExchange is sent as the byte 1 or 0.
			CMD_MOSAIC_EXCHANGESTONECS cd = new CMD_MOSAIC_EXCHANGESTONECS();

			cd.m_dwBaseID = baseID;
			cd.m_cFullExchange = (byte) (isAllToExchange ? 1 : 0);

			cd.Cmd = C2SPROTO.MOSAIC_EXCHANGESTONE_CS;

			GameOnlineManager.MainConnection.SendMsg(cd);

		}

		/// <summary>
		/// 2 合成指定等级的宝石
		/// </summary>
		/// <param name="baseID"></param>
		public void MosaicUpgradeStone(uint baseID)
		{
			// Ignored while an upgrade reply is outstanding.
			if(_canRequestUpgradeDiam)
			{
				_canRequestUpgradeDiam = false;

				CMD_MOSAIC_UPGRADESTONECS cd = new CMD_MOSAIC_UPGRADESTONECS();
				cd.m_dwBaseID = baseID;
				cd.Cmd = C2SPROTO.MOSAIC_UPGRADESTONE_CS;

				GameOnlineManager.MainConnection.SendMsg(cd);
			}
		}

		/// <summary>
		/// 请求碎片数量
		/// </summary>
		public void  RequestDiamondPieceCnt()
		{

			// The counts come back in ROB_GEM_CNT_SC, which updates the cache and raises
			// OnPieceCntChangeEvent.
			CMD_ROB_GEM_CNTCS cd = new CMD_ROB_GEM_CNTCS();

			cd.m_dwRoleID = 0;
			cd.Cmd = C2SPROTO.ROB_GEM_CNT_CS;

			GameOnlineManager.MainConnection.SendMsg(cd);
		}

		/// <summary>
		/// 合成碎片
		/// </summary>
		/// <param name="type"></param>
		public void CombineDiamondPiece(DiamondType type)
		{
			// Ignored while a combine reply is outstanding; OnCombineDiamondPiece reopens the
			// gate.
			if(_canRequestUpgradePiece)
			{
				_canRequestUpgradePiece=false;
				// The wire gem type is the enum value minus one, so an enum value of 1 is sent as
				// 0.
				CMD_ROB_GEM_COMBINECS cd = new CMD_ROB_GEM_COMBINECS();

				//从1开始的
				cd.m_dwGemType = (uint) type - 1;
				cd.Cmd = C2SPROTO.ROB_GEM_COMBINE_CS;

				GameOnlineManager.MainConnection.SendMsg(cd);
			}
		}

		/// <summary>
		/// 获得钻石的KEY int类型
		/// </summary>
		/// <param name="itemID"></param>
		/// <returns></returns>
		public int GetDataKeyByItemID(int itemID)
		{
			// Linear scan of every key: the first entry whose ItemID matches returns its Key(),
			// and -1 means no entry matched. Convert.ToInt16 throws if a stored key lies outside
			// the short range.
			List<object> list = null;
			_refineData.GetKeyList(ref list);
			foreach (object data in list)
			{
				var key = Convert.ToInt16(data);

				var diaData = _refineData.GetData(key) as RefineData;

				if (diaData.ItemID == itemID)
				{
					return diaData.Key();
				}
			}

			return -1;
		}


		/// <summary>
		/// Returns a new list of the table's keys converted to short, in the order GetKeyList gives
		/// them.
		/// </summary>
		public List<short> GetItemKeyList()
		{
			List<short> list = new List<short>();

			List<object> kList = null;
			_refineData.GetKeyList(ref kList);
			foreach (object data in kList)
			{
				var key = Convert.ToInt16(data);

				list.Add(key);
			}

			return list;
		}

		/// <summary>
		/// 钻石数据 KEY short
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public RefineData GetRefineDataByKey(short key)
		{
			return _refineData.GetData(key) as RefineData;
		}

		/// <summary>
		/// Unlike GetDataKeyByItemID, the loop does not stop at a match, so when several entries
		/// share an ItemID the last one scanned wins; the result is null if none match.
		/// </summary>
		public RefineData GetRefineData(int itemID)
		{
			RefineData result = null;
			List<object> kList = null;
			_refineData.GetKeyList(ref kList);

			foreach (object data in kList)
			{
				var key = Convert.ToInt16(data);
				var diaData = _refineData.GetData(key) as RefineData;

				if (diaData.ItemID == itemID)
				{
					result = diaData;
				}
			}
			return result;
		}

		/// <summary>
		/// 名字
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetDiamondName(int key)
		{
			// Returns null when the key has no table entry; otherwise returns the localized text
			// for the entry's name key.
			var refineData = GetRefineDataByKey((short) key);

			if (refineData != null)
			{
				return Localization.GetString(refineData.nameKey);
			}

			return null;
		}



		/// <summary>
		/// icon
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetIconByKey(int key, bool hiQuality = true)
		{
			var refineData = GetRefineDataByKey((short) key);

			if (refineData != null)
			{
				// The low-quality icon is the same name with "_sm" appended.
				return hiQuality ? refineData.icon : refineData.icon + "_sm";
			}

			return null;
		}




		/// <summary>
		/// 获取碎片图标
		/// </summary>
		/// <param name="type"></param>
		/// <param name="hiQuality"></param>
		/// <returns></returns>
		public string GetPieceIcon(DiamondType type, bool hiQuality = true)
		{
			string result = null;

			switch (type)
			{
				case DiamondType.GreenDiamond:
					result = "greenpiece";
					break;
				case DiamondType.BlueDiamond:
					result = "bluepiece";
					break;
				case DiamondType.PurpleDiamond:
					result = "purplepiece";
					break;
				case DiamondType.GoldDiamond:
					result = "goldpiece";
					break;
				case DiamondType.OrangeDiamond:
					result = "orangepiece";
					break;
				case DiamondType.RedDiamond:
					result = "redpiece";
					break;
			}

			// The non-short-circuit | binds tighter than ?:, so an unknown type returns null and a
			// known type gets "_sm" only when hiQuality is false: BlueDiamond with hiQuality false
			// gives "bluepiece_sm".
			return result == null | hiQuality ? result : result + "_sm";

		}

		/// <summary>
		/// 碎片数量
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public int DiamondPieceCount(DiamondType type)
		{
			// Any type outside the six cases returns 0; the values reflect the last count reply
			// received.
			int result = 0;
			switch (type)
			{
				case DiamondType.GreenDiamond:
					result = _greenPiece;
					break;
				case DiamondType.BlueDiamond:
					result = _bluePiece;
					break;
				case DiamondType.PurpleDiamond:
					result = _purplePiece;
					break;
				case DiamondType.GoldDiamond:
					result = _goldPiece;
					break;
				case DiamondType.OrangeDiamond:
					result = _orangePiece;
					break;
				case DiamondType.RedDiamond:
					result = _redPiece;
					break;
			}
			return result;
		}

		/// <summary>
		/// 一件衣服
		/// </summary>
		/// <returns></returns>
		public bool CanUIOpen()
		{
			// Returns true as soon as the master or any buddy has at least one worn object; it
			// returns false only when every wear container is empty.
			Player master = Module<CharacterManager>.Instance.MasterPlayer();
			if (master.WearContainer.GetObjectCount() > 0) return true;


			var list = Module<BuddyManager>.Instance.BuddyTeam.GetBuddys();
			foreach (var player in list)
			{
				if (player.WearContainer.GetObjectCount() > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 触发事件
		/// </summary>
		private void FirePieceCntChangeEvent()
		{
			// The null check skips the call when nothing has subscribed.
			if (OnPieceCntChangeEvent != null)
			{
				OnPieceCntChangeEvent.Invoke();
			}
		}
	}
}
