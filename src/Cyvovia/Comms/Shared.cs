#region Using Directives

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using Cyvovia.Message;
using Cyvovia.SharedEnums;
using Cyvovia.Utilities;
#endregion // Using Directives

namespace Cyvovia.Comms
{
	/// <summary>
	/// Holds what the controller last reported and carries queued commands to it. The constructor
	/// starts the link to the controller that the setting CONTROLLER_ADDRESS (host:port) names;
	/// while it is unset the queue waits. Until the controller reports, every block reads as its
	/// defaults. 65535 marks a slot that is not fitted.
	/// </summary>
	public class Shared
	{
		protected TCommand Command = new TCommand();

		protected TContInfo ContInfo = new TContInfo();
		protected TDllConfigs DllConfigs = new TDllConfigs();
		protected TMotSlot[] MotSlot = new TMotSlot[16];
		protected TTstSlot[] TstSlot = new TTstSlot[16];
		protected ushort u16MotXSlot = 65535;
		protected ushort u16MotYSlot = 65535;
		protected ushort u16MotZSlot = 65535;
		protected ushort u16MotTstSlot = 65535;
		protected ushort u16MotVacSlot = 65535;
		protected ushort u16MotGsSlot = 65535;
		protected ushort u16TstSlot = 65535;
		protected ushort u16VacSlot = 65535;

		protected ushort u16StageGroup = (ushort)eSTAGEGROUP.NONE;
		protected TRunning Running = new TRunning();
		protected TRhUnit RhUnit = new TRhUnit();
		protected TCorStage CorStage = new TCorStage();
		protected TVacStage VacStage = new TVacStage();
		protected TTcVacStage TcVacStage = new TTcVacStage();
		protected TPeStage PeStage = new TPeStage();
		protected TDscStage DscStage = new TDscStage();
		protected TTstStage TstStage = new TTstStage();
		protected TMdsStage MdsStage = new TMdsStage();

		protected float fHeater1 = 0;
		protected float fRate = 0;
		protected float fLimit = 0;
		protected float fHoldTime = 0;
		protected float fVacLimit = 0;

		/// <summary>
		/// The stage group that status requests ask the controller to simulate.
		/// </summary>
		protected uint u32SimWhichStage = (uint)eSTAGEGROUP.NONE;

		private BlockingCollection<TMessage> MessageQueue = new BlockingCollection<TMessage>();

		public Shared()
		{
			string cAddress = Environment.GetEnvironmentVariable("CONTROLLER_ADDRESS");
			if(!String.IsNullOrEmpty(cAddress))
			{
				Thread LinkThread = new Thread(() => RunLink(cAddress));
				LinkThread.IsBackground = true;
				LinkThread.Start();
			}
		}

		/// <summary>
		/// Copies the first u16Length bytes of the marshalled data at once, so the caller may reuse
		/// it, and puts the message on the queue. Never waits for the link.
		/// </summary>
		protected void SendCommand(ushort u16Cmd, ushort u16Length, ushort u16Param1, ushort u16Param2, object Data)
		{
			byte[] u8Data = new byte[u16Length];
			if(Data != null)
			{
				Array.Copy(TStructBytes.ToBytes(Data), u8Data, u16Length);
			}
			MessageQueue.Add(new TMessage(u16Cmd, u16Param1, u16Param2, u8Data));
		}

		/// <summary>
		/// Connects, writes each queued message in order and asks for the status whenever the queue
		/// has been idle for 100 ms. Connects again whenever the controller does not answer or the
		/// link drops; a message that could not be written is written first then.
		/// </summary>
		private void RunLink(string cAddress)
		{
			TMessage Msg = null;
			while(true)
			{
				try
				{
					int iColon = cAddress.LastIndexOf(':');
					using(TcpClient Client = new TcpClient(cAddress.Substring(0, iColon), int.Parse(cAddress.Substring(iColon + 1))))
					{
						Client.NoDelay = true;
						NetworkStream Link = Client.GetStream();
						Thread ReadThread = new Thread(() => ReadLink(Client, Link));
						ReadThread.IsBackground = true;
						ReadThread.Start();
						while(true)
						{
							if(Msg == null && !MessageQueue.TryTake(out Msg, 100))
							{
								Msg = new TMessage((ushort)eCMDGETINFOT95.CMDGETINFO95, (ushort)u32SimWhichStage, 0, new byte[0]);
							}
							Msg.Write(Link);
							Msg = null;
						}
					}
				}
				catch(Exception)
				{
					Thread.Sleep(500);
				}
			}
		}

		/// <summary>
		/// Applies each message from the controller until the link closes, then closes it so that
		/// the writer connects again.
		/// </summary>
		private void ReadLink(TcpClient Client, NetworkStream Link)
		{
			try
			{
				BinaryReader Reader = new BinaryReader(Link);
				while(true)
				{
					Apply(TMessage.Read(Reader));
				}
			}
			catch(Exception)
			{
				Client.Close();
			}
		}

		private void Apply(TMessage Msg)
		{
			switch((eCMDGETINFOT95)Msg.u16Cmd)
			{
				case eCMDGETINFOT95.CMDGETT95INFO1:
					ContInfo = TStructBytes.FromBytes<TContInfo>(Msg.u8Data);
					break;

				case eCMDGETINFOT95.CMDGETDLLCONFIGS:
					DllConfigs = TStructBytes.FromBytes<TDllConfigs>(Msg.u8Data);
					break;

				case eCMDGETINFOT95.CMDGETMOTSLOTINFO1:
					MotSlot[Msg.u16Param1] = TStructBytes.FromBytes<TMotSlot>(Msg.u8Data);
					switch((TMOTORAXES)Msg.u16Param2)
					{
						case TMOTORAXES.X_MOTOR:	u16MotXSlot = Msg.u16Param1;	break;
						case TMOTORAXES.Y_MOTOR:	u16MotYSlot = Msg.u16Param1;	break;
						case TMOTORAXES.Z_MOTOR:	u16MotZSlot = Msg.u16Param1;	break;
						case TMOTORAXES.TST_MOTOR:	u16MotTstSlot = Msg.u16Param1;	break;
						case TMOTORAXES.VAC_MOTOR:	u16MotVacSlot = Msg.u16Param1;	break;
						case TMOTORAXES.GS_MOTOR:	u16MotGsSlot = Msg.u16Param1;	break;
					}
					break;

				case eCMDGETINFOT95.CMDGETTSTSLOTINFO1:
					TstSlot[Msg.u16Param1] = TStructBytes.FromBytes<TTstSlot>(Msg.u8Data);
					u16TstSlot = Msg.u16Param1;
					break;

				case eCMDGETINFOT95.CMDGETVACSLOTINFO1:
					u16VacSlot = Msg.u16Param1;
					break;

				case eCMDGETINFOT95.CMDGETSTAGEGROUP:
					u16StageGroup = Msg.u16Param1;
					break;

				case eCMDGETINFOT95.CMDGETT95INFO2:
					Running = TStructBytes.FromBytes<TRunning>(Msg.u8Data);
					fHeater1 = Running.fHeater1;
					break;

				case eCMDGETINFOT95.CMDGETRHINFO1:
					RhUnit = TStructBytes.FromBytes<TRhUnit>(Msg.u8Data);
					break;

				case eCMDGETINFOT95.CMDGETT95INFO3:
					switch((eSTAGEGROUP)Msg.u16Param1)
					{
						case eSTAGEGROUP.CORSTAGE:		CorStage = TStructBytes.FromBytes<TCorStage>(Msg.u8Data);		break;
						case eSTAGEGROUP.VACSTAGE:		VacStage = TStructBytes.FromBytes<TVacStage>(Msg.u8Data);		break;
						case eSTAGEGROUP.TCVACSTAGE:	TcVacStage = TStructBytes.FromBytes<TTcVacStage>(Msg.u8Data);	break;
						case eSTAGEGROUP.PESTAGE:		PeStage = TStructBytes.FromBytes<TPeStage>(Msg.u8Data);			break;
						case eSTAGEGROUP.DSCSTAGE:		DscStage = TStructBytes.FromBytes<TDscStage>(Msg.u8Data);		break;
						case eSTAGEGROUP.TSTSTAGE:		TstStage = TStructBytes.FromBytes<TTstStage>(Msg.u8Data);		break;
						case eSTAGEGROUP.MDSSTAGE:		MdsStage = TStructBytes.FromBytes<TMdsStage>(Msg.u8Data);		break;
					}
					break;
			}
		}
	}
}
