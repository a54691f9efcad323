// Stand-in for the game server: a small HTTP program on 127.0.0.1 that reads the game's protobuf requests and
// answers GGMethod.TEST_BATTLE with a battle made from the data tables. Not the game server.
// Usage: server [port] [--stdin]; port 0 picks a free one. It prints the address it listens on; with --stdin
// it stops when its standard input closes (as when the test run that started it ends).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using ixranex.common;
using ixranex.dependence;
using pbmethod;

namespace Server
{
	public static class Program
	{
		static readonly Random random = new Random();

		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 6661;
			if (port == 0)
			{
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			Resource.loadResource();
			HttpListener http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			if (Array.IndexOf(args, "--stdin") >= 0)
				new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();
			Console.WriteLine("Server: listening on http://127.0.0.1:" + port);
			while (true) answer(http.GetContext());
		}

		static void answer(HttpListenerContext ctx)
		{
			PbMethodSerializer pb = new PbMethodSerializer();
			RequestData request = (RequestData)pb.Deserialize(ctx.Request.InputStream, null, typeof(RequestData));
			List<pbmethod.Action> actions = request.action != null ? new List<pbmethod.Action> { request.action } : request.newAction;
			ResponseData response = new ResponseData();
			foreach (pbmethod.Action act in actions)
			{
				Console.WriteLine("Server: action " + act.actionId);
				if (act.actionId == GGMethod.TEST_BATTLE)
					response.aAction.Add(new pbmethod.Action { actionId = act.actionId, data = bytes(battle()) });
			}
			pb.Serialize(ctx.Response.OutputStream, response);
			ctx.Response.Close();
		}

		static byte[] bytes(object msg)
		{
			MemoryStream ms = new MemoryStream();
			new PbMethodSerializer().Serialize(ms, msg);
			return ms.ToArray();
		}

		/// <summary>An episode battle: both teams get every card hero of the table at level 1, kings at level 1,
		/// and a stream of random percentages.</summary>
		static BattleProto battle()
		{
			BattleProto battle = new BattleProto { mode = DefaultMode.MODE_EPISODE };
			for (int i = 0; i < 100; i++) battle.random.Add(random.Next(100));
			HashSet<int> summons = new HashSet<int>();
			foreach (HeroEntity h in Resource.mapHero.Values) summons.Add(h.summonHeroId);
			for (int t = 0; t < 2; t++)
			{
				TeamBattleProto team = new TeamBattleProto { uLevel = 1, team1 = t == 0 };
				foreach (HeroEntity h in Resource.mapHero.Values)
					if (h.id != 1 && !summons.Contains(h.id))
						team.aHero.Add(new PbHero { heroId = h.id, level = 1, point = new List<float>(h.point), levelSkill = "[1,1,1,1,1,1]" });
				battle.aTeam.Add(team);
			}
			return battle;
		}
	}
}
