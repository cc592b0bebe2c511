using System;
using System.Globalization;
using System.Linq;
using System.Threading;

using Cyvovia.Comms;
using Cyvovia.Message;
using Cyvovia.SharedEnums;
using Cyvovia.Utilities;
using Stubs;
using Xunit;

// CONTROLLER_ADDRESS is one setting for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorveTec.Tests
{
	/// <summary>
	/// Joins a DorveTec.Comms to the controller stand-in through CONTROLLER_ADDRESS, as a calling
	/// program would. Set Controller's fields, then Connect.
	/// </summary>
	public abstract class ControllerTest : IDisposable
	{
		protected readonly TControllerStub Controller = new TControllerStub();
		protected DorveTec.Comms Stage;
		private int iSeen = 0;
		private uint u32Mark = 100000;

		protected void Connect()
		{
			Environment.SetEnvironmentVariable("CONTROLLER_ADDRESS", Controller.Start());
			Stage = new DorveTec.Comms();
			Sync();
		}

		public void Dispose()
		{
			Controller.Stop();
		}

		/// <summary>
		/// Waits until Stage holds what Controller's fields hold now: two whole answers to status
		/// requests, the second begun after the first was taken.
		/// </summary>
		protected void Sync()
		{
			for(int i = 0; i < 2; i++)
			{
				float fMark = Controller.Running.fTimeLeft + 1;
				Controller.Running.fTimeLeft = fMark;
				Assert.True(SpinWait.SpinUntil(() => Stage.GetValue((uint)eVALUETYPE.u32HoldTimeLeftR) == fMark, 5000));
			}
		}

		/// <summary>
		/// What the controller received since the last call, one string a message. The link keeps
		/// order, so an LNP speed that no test uses, sent last, marks the end.
		/// </summary>
		protected string[] Sent()
		{
			Stage.SetLnpSpeed(++u32Mark);
			string cMark = "CMDMULT CMDLNPSPEED=" + u32Mark;
			string[] cSent = null;
			Assert.True(SpinWait.SpinUntil(() => (cSent = Controller.GetReceived().Select(Render).ToArray()).Contains(cMark), 5000));
			int iMark = Array.IndexOf(cSent, cMark);
			cSent = cSent.Skip(iSeen).Take(iMark - iSeen).ToArray();
			iSeen = iMark + 1;
			return cSent;
		}

		/// <summary>
		/// A command set as "CMDMULT" and its entries up to the terminator, NAME=value; any other
		/// message as its command and params.
		/// </summary>
		private static string Render(TMessage Msg)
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

		internal void SetStageGroup(eSTAGEGROUP eGroup)
		{
			Controller.u16StageGroup = (ushort)eGroup;
			Sync();
		}
	}
}
