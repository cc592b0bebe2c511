// The controller stand-in: the controller is a device and is not rebuilt. This plain class
// listens on 127.0.0.1, sends the identity and blocks that its caller set in its fields, answers
// each status request, and keeps every other message it receives. It models no heating or motion.

#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Cyvovia.Comms;
using Cyvovia.Message;
using Cyvovia.SharedEnums;
using Cyvovia.Utilities;
#endregion // Using Directives

namespace Stubs
{
	public class TControllerStub
	{
		public TContInfo ContInfo = new TContInfo();
		public TDllConfigs DllConfigs = new TDllConfigs();
		public TMotSlot[] MotSlot = new TMotSlot[16];
		/// <summary>
		/// The motor slot of each TMOTORAXES axis, 65535 where none is fitted.
		/// </summary>
		public ushort[] u16AxisSlot = { 65535, 65535, 65535, 65535, 65535, 65535 };
		public TTstSlot[] TstSlot = new TTstSlot[16];
		public ushort u16TstSlot = 65535;
		public ushort u16VacSlot = 65535;

		public ushort u16StageGroup = (ushort)eSTAGEGROUP.STDSTAGE;
		public TRunning Running = new TRunning();
		public TRhUnit RhUnit = new TRhUnit();
		public TCorStage CorStage = new TCorStage();
		public TVacStage VacStage = new TVacStage();
		public TTcVacStage TcVacStage = new TTcVacStage();
		public TPeStage PeStage = new TPeStage();
		public TDscStage DscStage = new TDscStage();
		public TTstStage TstStage = new TTstStage();
		public TMdsStage MdsStage = new TMdsStage();

		/// <summary>
		/// The stage group that the last status request asked to simulate.
		/// </summary>
		public ushort u16SimStage = (ushort)eSTAGEGROUP.NONE;

		private List<TMessage> Received = new List<TMessage>();
		private TcpListener Listener;
		private TcpClient Client;
		private volatile bool bStopped = false;

		/// <summary>
		/// Starts listening on a free port and answers its address (host:port).
		/// </summary>
		public string Start()
		{
			Listener = new TcpListener(IPAddress.Loopback, 0);
			Listener.Start();
			Thread ServeThread = new Thread(Serve);
			ServeThread.IsBackground = true;
			ServeThread.Start();
			return "127.0.0.1:" + ((IPEndPoint)Listener.LocalEndpoint).Port;
		}

		/// <summary>
		/// Drops the link and serves no other. The port stays taken, so that a Comms still trying
		/// to reach this controller never reaches a stand-in started later.
		/// </summary>
		public void Stop()
		{
			bStopped = true;
			Drop();
		}

		/// <summary>
		/// Drops the link; the next connection is served as the first was.
		/// </summary>
		public void Drop()
		{
			if(Client != null)
			{
				Client.Close();
			}
		}

		/// <summary>
		/// Every message received other than the status requests, in order.
		/// </summary>
		public TMessage[] GetReceived()
		{
			lock(Received)
			{
				return Received.ToArray();
			}
		}

		/// <summary>
		/// A received message as text: a command set as "CMDMULT" and its entries up to the
		/// terminator, NAME=value; any other message as its command and params.
		/// </summary>
		public static string Render(TMessage Msg)
		{
			if(Msg.u16Cmd != (ushort)eCMDT95.CMDMULT)
			{
				return String.Format("{0} {1} {2}", (eCMDT95)Msg.u16Cmd, Msg.u16Param1, Msg.u16Param2);
			}
			TCommand Set = TStructBytes.FromBytes<TCommand>(Msg.u8Data);
			string cText = "CMDMULT";
			for(int i = 0; Set.u16Cmd[i] != 0; i++)
			{
				cText += " " + (Set.u16Cmd[i] >= (int)eCMDT95MULTI.CMDSTART ? ((eCMDT95MULTI)Set.u16Cmd[i]).ToString() : ((eCMDT95)Set.u16Cmd[i]).ToString())
					   + "=" + Set.fValue[i].ToString(CultureInfo.InvariantCulture);
			}
			return cText;
		}

		private void Serve()
		{
			while(!bStopped)
			{
				Client = Listener.AcceptTcpClient();
				try
				{
					Client.NoDelay = true;
					NetworkStream Link = Client.GetStream();
					Send(Link, eCMDGETINFOT95.CMDGETT95INFO1, 0, 0, ContInfo);
					Send(Link, eCMDGETINFOT95.CMDGETDLLCONFIGS, 0, 0, DllConfigs);
					for(ushort u16Axis = 0; u16Axis < u16AxisSlot.Length; u16Axis++)
					{
						if(u16AxisSlot[u16Axis] != 65535)
						{
							Send(Link, eCMDGETINFOT95.CMDGETMOTSLOTINFO1, u16AxisSlot[u16Axis], u16Axis, MotSlot[u16AxisSlot[u16Axis]]);
						}
					}
					if(u16TstSlot != 65535)
					{
						Send(Link, eCMDGETINFOT95.CMDGETTSTSLOTINFO1, u16TstSlot, 0, TstSlot[u16TstSlot]);
					}
					if(u16VacSlot != 65535)
					{
						Send(Link, eCMDGETINFOT95.CMDGETVACSLOTINFO1, u16VacSlot, 0, null);
					}

					BinaryReader Reader = new BinaryReader(Link);
					while(true)
					{
						TMessage Msg = TMessage.Read(Reader);
						if(Msg.u16Cmd != (ushort)eCMDGETINFOT95.CMDGETINFO95)
						{
							lock(Received)
							{
								Received.Add(Msg);
							}
							continue;
						}
						u16SimStage = Msg.u16Param1;
						Send(Link, eCMDGETINFOT95.CMDGETSTAGEGROUP, u16SimStage != (ushort)eSTAGEGROUP.NONE ? u16SimStage : u16StageGroup, 0, null);
						Send(Link, eCMDGETINFOT95.CMDGETRHINFO1, 0, 0, RhUnit);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.CORSTAGE, 0, CorStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.VACSTAGE, 0, VacStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.TCVACSTAGE, 0, TcVacStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.PESTAGE, 0, PeStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.DSCSTAGE, 0, DscStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.TSTSTAGE, 0, TstStage);
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO3, (ushort)eSTAGEGROUP.MDSSTAGE, 0, MdsStage);
						// Running goes last: a caller that sees its values has the whole answer.
						Send(Link, eCMDGETINFOT95.CMDGETT95INFO2, 0, 0, Running);
					}
				}
				catch(Exception)
				{
					Client.Close();		// the link dropped: wait for the next connection
				}
			}
		}

		private static void Send(Stream Link, eCMDGETINFOT95 eCmd, ushort u16Param1, ushort u16Param2, object Data)
		{
			new TMessage((ushort)eCmd, u16Param1, u16Param2, Data == null ? new byte[0] : TStructBytes.ToBytes(Data)).Write(Link);
		}
	}
}
