using System.Collections.Generic;
using ProtoBuf;

namespace pbmethod
{
	/// <summary>
	/// One request to the game server: one action, or a batch in newAction, with the session.
	/// </summary>
	[ProtoContract]
	public class RequestData
	{
		[ProtoMember(1)] public Action action;
		[ProtoMember(2)] public List<Action> newAction = new List<Action>();
		[ProtoMember(3)] public string session;
	}

	/// <summary>
	/// The server's reply: the actions to hand on, in order.
	/// </summary>
	[ProtoContract]
	public class ResponseData
	{
		[ProtoMember(1)] public List<Action> aAction = new List<Action>();
	}

	/// <summary>
	/// An action id with its serialised message.
	/// </summary>
	[ProtoContract]
	public class Action
	{
		[ProtoMember(1)] public int actionId;
		[ProtoMember(2)] public byte[] data;
	}

	[ProtoContract]
	public class CommonVector
	{
		[ProtoMember(1)] public List<long> aLong = new List<long>();
	}

	/// <summary>
	/// A card battle: its mode, the random stream, both teams, and once played its result (and end
	/// block in moreInfor).
	/// </summary>
	[ProtoContract]
	public class BattleProto
	{
		[ProtoMember(1)] public int mode;
		[ProtoMember(2)] public List<long> random = new List<long>();
		[ProtoMember(3)] public List<TeamBattleProto> aTeam = new List<TeamBattleProto>();
		[ProtoMember(4)] public int result;
		[ProtoMember(5)] public CommonVector moreInfor;
	}

	/// <summary>
	/// One side: its deck, its king's level, and what it deployed and cast.
	/// </summary>
	[ProtoContract]
	public class TeamBattleProto
	{
		[ProtoMember(1)] public List<PbHero> aHero = new List<PbHero>();
		[ProtoMember(2)] public int uLevel;
		[ProtoMember(3)] public bool team1;
		[ProtoMember(4)] public List<RequestGen> aRequestGen = new List<RequestGen>();
		[ProtoMember(5)] public List<RequestActive> aRequestActive = new List<RequestActive>();
	}

	/// <summary>
	/// A hero card: its stats (PointIndex order) and its skill levels as a JSON array.
	/// </summary>
	[ProtoContract]
	public class PbHero
	{
		[ProtoMember(1)] public int heroId;
		[ProtoMember(2)] public int level;
		[ProtoMember(3)] public List<float> point = new List<float>();
		[ProtoMember(4)] public string levelSkill;
	}

	/// <summary>
	/// A deploy: the hero and the slot (index into BattleConfig.posX/posY).
	/// </summary>
	[ProtoContract]
	public class RequestGen
	{
		[ProtoMember(1)] public int heroId;
		[ProtoMember(2)] public int position;
	}

	/// <summary>
	/// A skill cast on request: the unit's id, the block and the skill's parameters.
	/// </summary>
	[ProtoContract]
	public class RequestActive
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int block;
		[ProtoMember(3)] public List<float> param = new List<float>();
	}

	[ProtoContract]
	public class BattleData
	{
	}
}
