/*
 * A plain record of one army group's display details and rosters, filled by a single constructor.
 * Its flag id, colour id and name are what the node marker reads for display.
 */
using UnityEngine;
using System.Collections.Generic;
using CProto;


namespace Assets.GameLogic.GameModules.ArmyGroupModule
{
	public class ArmyGroupInfo
	{
		public int ID;
		public int FlagID;//// 显示军团徽标
		public int ColorID;
		public int AGRank; //军衔等级
		public int AGLevel; // 军团等级
		public string AGName;//军团名称
		public string LeaderName; //团长
		public string Declaration; //宣言
		public string Notice;//通告
		public int MapCount;//地域数量
		public int DadiCount;//大地块
		public int JuLongCount;//巨龙块
		public int Reputation;//声望
		public int MemberCount;//成员数量
		/// <summary>
		/// Both rosters start as empty lists, so they are never null after construction.
		/// </summary>
		public List<CProto.GangRole> memberList=new List<GangRole>();//军团成员列表
		public List<CProto.GangRole> JoinList = new List<GangRole>();//军团申请列表
		
		
		/// <summary>
		/// AGRank is not set here and keeps its default of 0; count feeds MapCount.
		/// </summary>
		public ArmyGroupInfo(int id,int flagID,int colorID,int level,string name,
			string leaderName,int count,int reputation,int memberCount=0,string declaration="",string notice="",
			int dadiCount = 0,int julongCount = 0,CProto.GangRole[] members=null,CProto.GangRole[] applicants=null)
		{
			ID= id;
			FlagID=flagID;
			ColorID=colorID;
			AGLevel=level;
			AGName=name;
			LeaderName=leaderName;
			Declaration = declaration;
			Notice = notice;
			MapCount=count;
			DadiCount = dadiCount;
			JuLongCount = julongCount;
			Reputation=reputation;
			MemberCount=memberCount;
			
			// When an array is supplied, its elements are copied into a new list; when it is null,
			// the empty list stays in place.
			if(members != null)
			{
				memberList = new List<GangRole>(members);
			}
			
			if(applicants != null)
			{
				JoinList = new List<GangRole>(applicants);
			}
		}
	}
}
