/*
 * Wraps a temperature and motion stage controller behind a value-type interface built on the
 * inherited Shared comms layer. Each action fills the inherited Command buffer with pairs of
 * command code and float value, ends the list with a zero code, and queues it through SendCommand.
 * Readers return fields of inherited status and configuration structures, choosing the source by
 * u16StageGroup, and treat a slot index of 65535 as hardware that is absent. SetValue checks input
 * against GetMinValue and GetMaxValue, and it caches setpoints in fields that the Start methods
 * send later, so setting values before starting matters. Sample calibration points are staged in a
 * static array, checked and committed by SaveSampleCals.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;

using Cyvovia.Comms;
using Cyvovia.Utilities;
using Cyvovia.Message;
using Cyvovia.SharedEnums;
using Cyvovia.Sensors;
#endregion // Using Directives

namespace DorveTec
{
	/// <summary>
	/// Every command method reuses the same inherited Command buffer and the cached setpoint fields
	/// below. What a Start call sends therefore depends on earlier SetValue and SetTstMode calls.
	/// Later entries in the buffer are left over from previous commands and are ignored only
	/// because each method writes a zero code straight after its last entry.
	/// </summary>
	public class Comms : Cyvovia.Comms.Shared
	{
        /// <summary>
        /// Tensile PID gains and force limit as last accepted by SetValue. GetValue returns these
        /// cached copies without querying the controller. SetValue updates each one only after it
        /// has queued the matching write command, so a rejected value leaves the old one in place.
        /// </summary>
        private float fTstKp = 2f;			// Default values
		private float fTstKi = 0f;
		private float fTstKd = 0f;
		private float fTstForceLimit = 0f;

		/// <summary>
		/// Target positions used when starting a motor. fXPosn serves both the X axis and the
		/// tensile stage, because SetValue writes it for both u32XMotorLimitRW and
		/// u32TstMotorLimitRW. The tensile path of StartMotors splits it into a distance and a
		/// direction.
		/// </summary>
		private float fXPosn = 0;
		private float fYPosn = 0;
		private float fZPosn = 0;

		/// <summary>
		/// Cached velocities, where zero means not yet chosen. GetValue replaces a zero X or Y
		/// velocity with the cable's default speed. fXVel is also written by u32TstMotorVelRW, so
		/// the X axis and the tensile stage share one velocity.
		/// </summary>
		private float fXVel = 0;
		private float fYVel = 0;
		/// <summary>
		/// false selects position mode and true selects force mode for a tensile start. It is set
		/// only by SetTstMode and read only when StartMotors builds a tensile start.
		/// </summary>
		private bool bTstMode = false;

        /// <summary>
        /// These three fields hold the last values SetValue accepted for an EPO3 stage, so that
        /// GetValue can report them back. They are not read from the controller.
        /// </summary>
        private ushort u16XYFeedbackMode = 1;      // 0 == encoder, 1 == motor steps
        private ushort u16CondenserLedLevel = 0;   // 0 -100
        private ushort u16CorTestMotion = 0;
	    /// <summary>
	    /// Bounds for the vacuum limit in SetValue. A value strictly between them is treated as a
	    /// setpoint to store. A value at or beyond either bound is queued at once and is not
	    /// stored.
	    /// </summary>
	    public readonly float GOTOATMOS = 2000.0f;
		public readonly float GOTOMAXVAC = 0.0005f;

        /// <summary>
        /// Static, so every Comms instance in the process shares one staging array. This class
        /// writes only indices 1–5, the reference points, and indices 8–12, the matching actual
        /// points. Other indices keep whatever they hold, which is zero unless something else
        /// writes them.
        /// </summary>
        internal static float[] fSampleCals = new float[(int)TLimit.PARALLAX_CHANNELS];

        public Comms()
        {
        }

		
		/// <summary>
		/// Returns false only when a start is asked for while the humidity unit already reports its
		/// limit as achieved; nothing is queued in that case. Every other call queues an enable
		/// value of 1 or 0 and returns true.
		/// </summary>
		public bool StartHumidity(bool bStart)
		{
			if(bStart)												//	if humidity overlay button pressed to start humidity overlay
			{
				// Masks the status word down to the limit-achieved bit, and Convert.ToBoolean
				// turns any non-zero result into true.
				if(Convert.ToBoolean(RhUnit.uStatus.u32All & (uint)TRhStatus.LIMIT_ACHIEVED_BIT))
				{
					return false;										//	if humidity stability reached and user entered start humidity, return false
				}
				Command.u16Cmd[0] = (int)TCommands.u16WriteRhEnableCmd;		//	else, if humidity stability not reached and humidity overlay start selected,
				Command.fValue[0] = 1.0f;								//	start humidity overlay

			}
			else											//	else, the user wants to stop humidity overlay,
			{
				Command.u16Cmd[0] = (int)TCommands.u16WriteRhEnableCmd;		//  so pad a command to write the setpoint to 0
				Command.fValue[0] = 0.0f;					//	this instructs the rh to stop controlling humidity
			}
			// Only slot 0 was filled, so the zero code goes in slot 1. Without it, entries left in
			// slot 1 and beyond by an earlier command would be read as part of this one.
			Command.u16Cmd[1] = 0;							//	pad the end of the commad

			// The length passed is the full marshalled size of Command, however many entries are
			// filled. The zero code is what bounds the list.
			SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			return true;
		}

		public bool StartHeating( bool bStart )
		{								
			// Stopping needs no buffer, so the stop code is queued with zero length and a null
			// payload.
			if(!bStart)												// if user wants to stop heating,				
			{
				SendCommand((UInt16)TCommands.u16CommandStopCmd,			// Send stop command into the dll message queue,
							0, 0, 0, null);							// no message data needed
				return true;										// and return success				
			}
			else
			{
				// If the running bit is already set, nothing is queued, yet the method still
				// returns true. The caller cannot tell a fresh start from a start that was
				// skipped.
				if((Running.uStatus.u32All & (uint)TStatus.RUNNING_BIT) == 0)	// if controller isn't already running, start
				{
					Command.u16Cmd[0] = (int)TCommands.u16WriteHeater1RateCmd;
					// fRate and fLimit are the values SetValue cached. While the controller is
					// stopped SetValue only stores them, so this is the point where they reach the
					// controller.
					Command.fValue[0] = fRate;
					Command.u16Cmd[1] = (int)TCommands.u16WriteHeater1LimitCmd;
					Command.fValue[1] = fLimit;
					Command.u16Cmd[2] = (int)TCommands.u16SetLinkCommsModeCmd;
					Command.u16Cmd[3] = 0;							// Make sure check commands work even without this command, ie simtest
					
					SendCommand((UInt16)TCommands.u16CommandSetCmd,	// Send start command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);    
				}
			}
			return true;
		}

		public bool StartMotors( bool bStart, uint u32Axis )
		{
			// 65535 means no tensile slot. In that case u32Axis chooses the X or Y axis. Otherwise
			// the tensile path runs and u32Axis is ignored entirely.
			if(u16TstSlot == 65535)
			{
                switch (u32Axis)
				{

                    case (uint)TMOTORAXES.X_MOTOR:
					{
						if(bStart)
						{
							// A start queues the cached velocity followed by the cached target
							// position. A stop queues the single stop code. Both are
							// zero-terminated, at slot 2 and slot 1 respectively.
							Command.u16Cmd[0] = (int)TCommands.u16WriteXMotorVelCmd;
							Command.fValue[0] = fXVel;
							Command.u16Cmd[1] = (int)TCommands.u16WriteXMotorLimitCmd;
							Command.fValue[1] = fXPosn;
							Command.u16Cmd[2] = 0;
						}
						else
						{
							Command.u16Cmd[0] = (int)TCommands.u16WriteXMotorStopCmd;
							Command.u16Cmd[1] = 0;
						}
					}
					break;
			
                    case (uint)TMOTORAXES.Y_MOTOR:
					{
						if(bStart)
						{
							Command.u16Cmd[0] = (int)TCommands.u16WriteYMotorVelCmd;
							Command.fValue[0] = fYVel;
							Command.u16Cmd[1] = (int)TCommands.u16WriteYMotorLimitCmd;
							Command.fValue[1] = fYPosn;
							Command.u16Cmd[2] = 0;
						}
						else
						{
							Command.u16Cmd[0] = (int)TCommands.u16WriteYMotorStopCmd;
							Command.u16Cmd[1] = 0;
						}
					}
					break;

                    // Z returns true with nothing queued. Any unknown axis returns false, also
                    // with nothing queued. So the send below runs only for X and Y.
                    case (uint)TMOTORAXES.Z_MOTOR:
					{
						return true;
					}
			
					default:
					{
						return false;
					}
				}
				SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			}
			else
			{
				if(bStart)
				{
					// bTstMode comes from SetTstMode. A change made there only affects the next
					// start built here.
					if(!bTstMode)				//Position mode
					{
						Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstVelCmd;			// Velovity
						Command.fValue[0] = fXVel;						
						
						Command.u16Cmd[1] = (ushort)TCommands.u16WriteTstDistanceCmd;		// Distance
                        // The sign of fXPosn becomes the direction flag and its size becomes the
                        // distance. For example, -3.5 gives distance 3.5 and direction 0, while 2
                        // gives distance 2 and direction 1. A target of 0 gives distance 0 and
                        // direction 0.
                        Command.fValue[1] = Math.Abs( fXPosn );						

						Command.u16Cmd[2] = (ushort)TCommands.u16WriteTstDirectionCmd;		// Direction
						Command.fValue[2] = Convert.ToSingle(fXPosn > 0 );	// True = forward = compression, false = backwards = tension

						Command.u16Cmd[3] = 0; 

						SendCommand((ushort)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
								(ushort)Marshal.SizeOf(Command), 0, 0, 
								Command);

					}else							//Force mode
					{
						// Force mode sends only the cached force limit. That value is 0 until
						// SetValue accepts a u32TstForceLimitRW value.
						Command.u16Cmd[0] = (ushort)TCommands.u16TstForceModeStartCmd;		// Force
						Command.fValue[0] = fTstForceLimit;						
						Command.u16Cmd[1] = 0;
						SendCommand((ushort)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
								(ushort)Marshal.SizeOf(Command), 0, 0, 
								Command);
				
					}
							
				}else
				{
					// A stop is the same whichever mode is set.
					Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstStopCmd;		
					Command.u16Cmd[1] = 0;
					SendCommand((ushort)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
									(ushort)Marshal.SizeOf(Command), 0, 0, 
									Command);
				
				}
				
			}
			return true;
		}

		public bool StartVacuum( bool bStart )
		{										//	If vacuum pump active contraller has a vacuum pump card
			// The vacuum limit is always sent first, using fVacLimit. That field holds only values
			// SetValue stored, meaning those strictly between GOTOMAXVAC and GOTOATMOS. The valve
			// flag follows in slot 1, and the method always returns true.
			Command.u16Cmd[0] = (ushort)TCommands.u16WriteVacLimitCmd;		// Current pressure limit
			Command.fValue[0] = fVacLimit;						// please.
			Command.u16Cmd[1] = (int)TCommands.u16WriteVacMotorValveCmd;			
			if(bStart)					// Start the vacuum pump moving WITH valve open
			{
				Command.fValue[1] = 1.0f;			// note not all VACUUM units have a valve
			}
			else
			{							// Start the vacuum pump moving WITH valve CLOSED
				Command.fValue[1] = 0.0f;			// note not all VACUUM units have a valve
			}
			Command.u16Cmd[2] = 0;					// end the command
			SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			
			return true;
		}

		/// <summary>
		/// Returns stage configuration no
		/// </summary>
		/// <returns></returns>
		public UInt64 GetStageConfig()
		{
			// DllConfigs, ContInfo and Running are inherited structures. The getters below return
			// their fields as they are, with no query to the controller.
			return(DllConfigs.u64StageConfig);
		}

		/// <summary>
		/// return the stage name, in ASCI format"
		/// eg. LTS350 35mm Stage
		/// </summary>
		/// <returns></returns>
		public String GetStageName()
		{
			return(ContInfo.Cable.cName);
		}

		/// <summary>
		/// return the stage serial no" in ASCI format
		/// string no length is 64
		/// </summary>
		/// <returns></returns>
		public String GetStageSerial()
		{
			return(ContInfo.Cable.cSerial);
		}

		/// <summary>
		/// return the controller configuration no
		/// </summary>
		/// <returns></returns>
		public UInt64 GetControllerConfig()
		{
			return(DllConfigs.u64ControllerConfig);
		}

		/// <summary>
		/// return the controller name
		/// eg. LTS350 35mm Stage Controller
		/// </summary>
		/// <returns></returns>
		public String GetControllerName()
		{
			return(ContInfo.cName);
		}

		/// <summary>
		/// return the controller serial numberi
		/// string no length is 64
		/// </summary>
		/// <returns></returns>
		public String GetControllerSerial()
		{
			 return(ContInfo.cSerial);
		}

		/// <summary>
		/// return the controller firmware version
		/// string no length is 64
		/// </summary>
		/// <returns></returns>
		public String GetControllerFirmwareVersion()
		{
			return(ContInfo.cFVer);
		}


		/// <summary>
		/// return the dll version
		/// string no length is 64
		/// </summary>
		/// <returns></returns>
        public String GetDllVersion()
        {
            // string as 2.3.1.1, ver. major.minor.building.revision
            Version version = Assembly.GetAssembly(GetType()).GetName().Version;
            // GetType() gives the runtime type, so the version reported is that of the assembly
            // that declares the actual instance's class.
            return version.ToString();
        }

		/// <summary>
		/// return the controller error
		/// </summary>
		/// <returns></returns>
		public UInt32 GetControllerError()
		{
			// One code from 21 to 30 for each single error bit in CorStage.uErrors on an EPO3
			// stage.
			const UInt32 THMS93_STAGE_COVER_ERROR = 21;
			const UInt32 THMS93_STAGE_DC9_OUTPUT_ERROR = 22;
			const UInt32 THMS93_STAGE_BOARD_POWER_ERROR = 23;
			const UInt32 THMS93_STAGE_FAN_ERROR = 24;
			const UInt32 THMS93_STAGE_AMBIENT_ERROR = 25;
			const UInt32 THMS93_STAGE_MOTOR_POWER_ERROR = 26;
			const UInt32 THMS93_STAGE_MOTOR_SENSOR_ERROR = 27;
			const UInt32 THMS93_STAGE_LAMP_ERROR = 28;
			const UInt32 THMS93_STAGE_SHUTTER_ERROR = 29;
			const UInt32 THMS93_STAGE_COMMS_ERROR = 30;
			
			// Other stage groups report the top byte of the status word. For example, a status of
			// 0x1A000000 shifts down to 0x1A, which is 26.
			if(u16StageGroup != (ushort)TUnits.REMOTE_UNIT_EPO3_STAGE)
			{
				return Running.uStatus.u32All >>24;
			}
			else switch(CorStage.uErrors.u32All)
			{
				case 0x0:		// no error
					return 0;
				case 0x1:		// cover error
					return THMS93_STAGE_COVER_ERROR;
				case 0x2:		// 9V DC error
					return THMS93_STAGE_DC9_OUTPUT_ERROR;
				case 0x4:
					return THMS93_STAGE_BOARD_POWER_ERROR;
				case 0x8:
					return THMS93_STAGE_FAN_ERROR;
				case 0x10:
					return THMS93_STAGE_AMBIENT_ERROR;
				case 0x20:
					return THMS93_STAGE_MOTOR_POWER_ERROR;
				case 0x100:
					return THMS93_STAGE_MOTOR_SENSOR_ERROR;
				case 0x40:
					return THMS93_STAGE_LAMP_ERROR;
				case 0x80:
					return THMS93_STAGE_SHUTTER_ERROR;
				case 0x200:
					return THMS93_STAGE_COMMS_ERROR;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Get the min value based on the value type
		/// </summary>
		/// <param name="u32ValueType">the value type</param>
		/// <returns>the minimum value, 0 for value types without a minimum</returns>
		public float GetMinValue( uint u32ValueType )
		{
            // Value types with no case, including read-only ones, reach the final return and
            // report a minimum of 0.
            switch ((eVALUETYPE)u32ValueType)
            {
                case eVALUETYPE.u32Heater1RateRW:
                    {
                        return(0.01f);
                    }
				case eVALUETYPE.u32Heater1LimitRW:
                {
					// The same cable minimum is the lower bound SetValue enforces for the heater
					// limit.
					return(ContInfo.Cable.fMinLimit);
                }
                            
                case eVALUETYPE.u32HoldTimeRW:
                {
                    return(0);
                }
                            
                case eVALUETYPE.u32Heater1LnpSpeedR:
                {
                    return(0);
                }						

                case eVALUETYPE.u32VacuumLimitRW:
                {
                    return(0.001f);
                }

                case eVALUETYPE.u32HumidityLimitRW:
                {
                	return(0);
                }

                case eVALUETYPE.u32XMotorLimitRW:
                {
					return(0);
                }
                            
                case eVALUETYPE.u32YMotorLimitRW:
                {
                    return(0);
                }
                            
                case eVALUETYPE.u32ZMotorLimitRW:
                {
                    return(0);
				}

                case eVALUETYPE.u32XMotorVelRW:
                {
                    // With no X motor slot the minimum is 0. Otherwise it is read from that slot's
                    // cable data. The Y and Z cases follow the same pattern.
                    if(u16MotXSlot == 65535)
                    { 
                        return(0);
                    }
                    else
                    { 
						return(MotSlot[u16MotXSlot].Cable.fMinVel);
                    }
                }
                            
                case eVALUETYPE.u32YMotorVelRW:
                {
                    if(u16MotYSlot == 65535)
                    { 
                        return(0);
                    }
                    else
                    {
						return(MotSlot[u16MotYSlot].Cable.fMinVel);
                    }
				}

                case eVALUETYPE.u32ZMotorVelRW:
                {
                    if(u16MotZSlot == 65535)
                    { 
                        return(0);
                    }
                    else
                    {
						return(MotSlot[u16MotZSlot].Cable.fMinVel);
                    }
			    }

              	case eVALUETYPE.u32TstMotorLimitRW:
                {
                    return(0);
                }

                case eVALUETYPE.u32VacMotorLimitRW:
                {
                    return(0);
                }

                case eVALUETYPE.u32GsMotorLimitRW:
                {
                    return(0);
                }


            }
            return (0.0f);
		}


		/// <summary>
		/// Get the max values based on the passed in value
		/// </summary>
		/// <param name="u32ValueType">the value type</param>
		/// <returns>the maximum value, 0 for value types without a maximum or without the hardware</returns>
		public  float  GetMaxValue( uint u32ValueType )
		{
            // SetValue calls this for its upper bounds. A 0 returned for missing hardware
            // therefore limits the matching setting to 0 at most.
            switch ((eVALUETYPE)u32ValueType)
            {
                case eVALUETYPE.u32Heater1RateRW:
                    {
                        return (ContInfo.Cable.fMaxRate);
                    }

                case eVALUETYPE.u32Heater1LimitRW:
                    {
                        return (ContInfo.Cable.fMaxLimit);
                    }

                case eVALUETYPE.u32HoldTimeRW:
                    {
                        // The result is in seconds, the 3599999 that SetValue accepts.
                        return ((999 * 60 * 60) + (59 * 60) + 59); // 999 hours 59 mins 59 secs
                    }

                case eVALUETYPE.u32Heater1LnpSpeedR:
                    {
                        return (100);
                    }

                case eVALUETYPE.u32VacuumLimitRW:
                    {
                        return (100.0f);
                    }

                case eVALUETYPE.u32HumidityLimitRW:
                    {
                        return (100);
                    }

                // With no X slot both the maximum and the minimum are 0, so SetValue accepts only
                // 0 as an X limit. The Y, Z, tensile, vacuum-motor and Gs cases follow the same
                // pattern.
                case eVALUETYPE.u32XMotorLimitRW:
                    {
                        if (u16MotXSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotXSlot].Cable.fMaxDistance);
                        }
                    }

                case eVALUETYPE.u32YMotorLimitRW:
                    {
                        if (u16MotYSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotYSlot].Cable.fMaxDistance);
                        }
                    }

                case eVALUETYPE.u32ZMotorLimitRW:
                    {
                        if (u16MotZSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotZSlot].Cable.fMaxDistance);
                        }
                    }

                case eVALUETYPE.u32XMotorVelRW:
                    {
                        if (u16MotXSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotXSlot].Cable.fMaxVel);
                        }
                    }

                case eVALUETYPE.u32YMotorVelRW:
                    {
                        if (u16MotYSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotYSlot].Cable.fMaxVel);
                        }
                    }

                case eVALUETYPE.u32ZMotorVelRW:
                    {
                        if (u16MotZSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotZSlot].Cable.fMaxVel);
                        }
                    }

                case eVALUETYPE.u32TstMotorLimitRW:
                    {
                        if (u16MotTstSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotTstSlot].Cable.fMaxDistance);  // mm
                        }
                    }

                case eVALUETYPE.u32TstMotorVelRW:
                    {
                        if (u16MotTstSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotTstSlot].Cable.fMaxVel);
                        }
                    }

                // Fixed upper bounds for the tensile PID gains. SetValue pairs them with a lower
                // bound of 0.
                case eVALUETYPE.u32TstPidKpRW:
                    {
                    	return(500.0f);
                    }

                case eVALUETYPE.u32TstPidKiRW:
                    {
                    	return(50.0f);
                    }

                case eVALUETYPE.u32TstPidKdRW:
                    {
                    	return(50.0f);
                    }

                case eVALUETYPE.u32TstForceLimitRW:
                    {
                        // Delegates to GetValue for the fitted gauge, giving 20 or 200. It gives 0
                        // when there is no tensile slot or the gauge ident is unknown, and then
                        // SetValue accepts a force limit of 0 only.
                        return (GetValue((uint)eVALUETYPE.u32TstForceGaugeR));   // the force gauge's range
                    }

                case eVALUETYPE.u32VacMotorLimitRW:
                    {
                        if (u16MotVacSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotVacSlot].Cable.fMaxDistance);
                        }
                    }

                case eVALUETYPE.u32GsMotorLimitRW:
                    {
                        if (u16MotGsSlot == 65535)
                        {
                            return 0;
                        }
                        else
                        {
                            return (MotSlot[u16MotGsSlot].Cable.fMaxDistance);
                        }
                    }

            }
            return 0;
		}


		/// <summary>
		/// return the resolution for the value type
		/// return is 1.0 for value types outside the table
		/// </summary>
		/// <param name="u32ValueType"></param>
		/// <returns></returns>
		public Single GetResolution( uint u32ValueType )
		{

			// The table is indexed directly by the value-type number and has 34 entries.
			float[] fResolution = {2.0f, 2.0f, 1.0f, 0.0f, 0.0f,
						   2.0f, 2.0f, 1.0f, 0.0f, 0.0f,
						   1.0f, 1.0f, 0.001f, 0.001f, 1.0f,
						   1.0f, 1.0f, 1.0f, 1.0f, 1.0f,
						   1.0f, 1.0f, 1.0f, 1.0f, 1.0f,
						   1.0f, 1.0f, 1.0f, 1.0f, 1.0f,
						   1.0f, 1.0f, 1.0f, 1.0f};


			// Heater temperature types bypass the table. They report 1 for the DSC ambient stage
			// group and 2 for every other group.
			if(u32ValueType == (uint)eVALUETYPE.u32Heater1TempR || u32ValueType == (uint)eVALUETYPE.u32Heater2TempR)
			{
                if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_DSC_AMBIENT_STAGE)
                {
                    return 1f;
                }
                return 2f;
			}
            // Any number past the table's 34 entries returns 1.0 rather than going out of bounds.
            // Because the parameter is unsigned, this single check covers every bad index.
            if (u32ValueType >= fResolution.Length)
            {
                return 1.0f;
            }
            return fResolution[u32ValueType];                 

		}

		/// <summary>
		/// return the dll status
		/// </summary>
		/// <returns></returns>
		public UInt64 GetStatus()
		{
			return Running.u64DllStatus;
		}

		/// <summary>
		/// return the value by its value type
		/// </summary>
		/// <param name="u32ValueType">the value type</param>
		/// <returns>the value, 1.0 for value types not supported by the connected stage</returns>
		public Single GetValue( uint u32ValueType )
		{
            // Unsupported types report 1.0. This happens through the default case, or through a
            // case that breaks out, which reaches the final return.
            switch (u32ValueType)
            {
                case (uint)eVALUETYPE.u32Heater1TempR:
                {
                    // EPO3 stages report the bridge temperature. Every other group reports the
                    // inherited fHeater1.
                    if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.fBridgeTemp);
                    }
                    else
                    {
                        return(fHeater1);
                    }
                }
                
              	// These return the cached setpoints, not values read back from the controller.
              	case (uint)eVALUETYPE.u32Heater1RateRW:
                {
                    return(fRate);
                }

                case (uint)eVALUETYPE.u32Heater1LimitRW:
                {
                    return(fLimit);
                }
                            
                case (uint)eVALUETYPE.u32HoldTimeRW:
                {
                    return( fHoldTime );
                }

                case (uint)eVALUETYPE.u32HoldTimeLeftR:
                {
                    return(Running.fTimeLeft);
                }
                
                case (uint)eVALUETYPE.u32Heater1PowerR:
                {
                    return(Running.fPwm);
                }
                            
                case (uint)eVALUETYPE.u32Heater1LnpSpeedR:
                {
                    return(Running.fLnpSpeed);
                }

                case (uint)eVALUETYPE.u32Heater2TempR:
                {
                    if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.fChamberTemp);
                    }
                    else
                    {
                        // Heater 2 exists only on EPO3 here. Other groups break out of the switch
                        // and get 1.0.
                        break;
                    }
                }
                
              	case (uint)eVALUETYPE.u32CoolingWaterTempR:
                {
						return(PeStage.fWaterTemp);
                }
                            
			    case (uint)eVALUETYPE.u32VacuumR:
			    {
					// Only the vacuum-pump group reads VacStage. Every other group, including
					// groups without vacuum hardware, reads TcVacStage.
					if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_VACUUM_PUMP)
					{
						return(VacStage.fVac);
					}
					else		//tc200
					{
						return(TcVacStage.fVac);
					}
				}
	                
			    case (uint)eVALUETYPE.u32VacuumLimitRW:
			    {
					return(fVacLimit);
				}

				case (uint)eVALUETYPE.u32HumidityR:
				{
                    return(RhUnit.fRh);
				}

				case (uint)eVALUETYPE.u32HumidityLimitRW:
				{
					return(RhUnit.fRhSetpoint);
				}

				case (uint)eVALUETYPE.u32HumidityTempR:
				{
					return(RhUnit.fRhTemp);
				}


                case (uint)eVALUETYPE.u32DscR:
                {
					if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_DSC)
					{
						return(DscStage.fDscCounts);
					}
                    // Stage groups other than DSC break out of the switch and get 1.0.
                    break;
                }
			    case (uint)eVALUETYPE.u32TstMotorPosnR:
			    {
					return(TstStage.fDistance);
				}

			    case (uint)eVALUETYPE.u32TstForceR:
			    {
					return(TstStage.fForce);
				}

			    // Returns the cached target position, which the X axis limit also writes.
			    case (uint)eVALUETYPE.u32TstMotorLimitRW:
			    {
					return(fXPosn);
				}

			    // Reports the stage's own velocity field, not the cached fXVel that SetValue
			    // stores.
			    case (uint)eVALUETYPE.u32TstMotorVelRW:
			    {
					return(TstStage.fVel);
				}

			    case (uint)eVALUETYPE.u32TstPidKpRW:
			    {
					return(fTstKp);
				}

			    case (uint)eVALUETYPE.u32TstPidKiRW:
			    {
					return(fTstKi);
				}

			    case (uint)eVALUETYPE.u32TstPidKdRW:
			    {
					return(fTstKd);
				}

			    case (uint)eVALUETYPE.u32TstForceGaugeR:
	            {
					// With no tensile slot the gauge is unknown.
					if(u16TstSlot == 65535)
					{
						return(0f);
					}
					// The gauge ident from the slot's cable selects a full scale in newtons. Any
					// other ident returns 0, which GetMaxValue then uses as the maximum force
					// limit.
					switch(TstSlot[u16TstSlot].Cable.u32Ident)
					{
						case (uint)TTSENSOR_IDENT.TENSION_STAGE_20N_FORCE_GUAGE_ID:
						{
							return(20f);     // Newtons
						}
							
						case (uint)TTSENSOR_IDENT.TENSION_STAGE_200N_FORCE_GUAGE_ID:
						{
							return(200f);     // Newtons
						}
							
						default:	// Unknown
						{
							return(0f);
						}
					}
				}

			    case (uint)eVALUETYPE.u32VacMotorLimitRW:
			    {
					if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_VACUUM_PUMP)
					{
						return(VacStage.fMotorPosn);
					}
					else		//Vaccum200
					{
						return(TcVacStage.fMotorPosn);
					}
				}

			    case (uint)eVALUETYPE.u32XMotorPosnR:
			    {
					if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
					{
						return(CorStage.fXPosn);
					}
					else if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_HYDRA)
					{
						return(MdsStage.fXPosn);
					}
					break;
				}

			    case (uint)eVALUETYPE.u32YMotorPosnR:
			    {
					if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
					{
						return(CorStage.fYPosn);
					}
					else if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_HYDRA)
					{
						return(MdsStage.fYPosn);
					}
					else
					{
						break;
					}
				}

			    case (uint)eVALUETYPE.u32SampleRefOneRW:
                {
	                // Reading a calibration point also copies it into fSampleCals, so points read
	                // before a save keep their stored value. Reference k sits at index k and comes
	                // from cable entry 6+k. Actual k sits at index 7+k and comes from cable entry
	                // 13+k. For example, SampleRefThree copies cable entry 9 into index 3.
	                fSampleCals[1] = ContInfo.Cable.fSampleCal[7];
					return(ContInfo.Cable.fSampleCal[7]);				
                }
            
			    case (uint)eVALUETYPE.u32SampleRefTwoRW:
                {
                    fSampleCals[2] = ContInfo.Cable.fSampleCal[8];
					return(ContInfo.Cable.fSampleCal[8]);
				}
                
			    case (uint)eVALUETYPE.u32SampleRefThreeRW:
                {
	                fSampleCals[3] = ContInfo.Cable.fSampleCal[9];
                	return(ContInfo.Cable.fSampleCal[9]);
				}
             
			    case (uint)eVALUETYPE.u32SampleRefFourRW:
                {
	                fSampleCals[4] = ContInfo.Cable.fSampleCal[10];  
                    return(ContInfo.Cable.fSampleCal[10]);  
				}
 
			    case (uint)eVALUETYPE.u32SampleRefFiveRW:
                {
	                fSampleCals[5] = ContInfo.Cable.fSampleCal[11];
    	            return(ContInfo.Cable.fSampleCal[11]);
				}
			
			    case (uint)eVALUETYPE.u32SampleActOneRW:
                {
	                fSampleCals[8] = ContInfo.Cable.fSampleCal[14];
					return(ContInfo.Cable.fSampleCal[14]);
				}

			    case (uint)eVALUETYPE.u32SampleActTwoRW:
                {
	                fSampleCals[9] = ContInfo.Cable.fSampleCal[15];
                    return(ContInfo.Cable.fSampleCal[15]);
				}
            
            	
			    case (uint)eVALUETYPE.u32SampleActThreeRW:
                {
	                fSampleCals[10] = ContInfo.Cable.fSampleCal[16];	
					return(ContInfo.Cable.fSampleCal[16]);
				}
                
                case (uint)eVALUETYPE.u32SampleActFourRW:
                {
    	            fSampleCals[11] = ContInfo.Cable.fSampleCal[17];
                	return(ContInfo.Cable.fSampleCal[17]);
				}
            		
                case (uint)eVALUETYPE.u32SampleActFiveRW:
                {
	                fSampleCals[12] = ContInfo.Cable.fSampleCal[18];
					return(ContInfo.Cable.fSampleCal[18]);
				}

                case (uint)eVALUETYPE.u32Heater3TempR:
                {
                    if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.fDewarTemp);
                    }
                    else
                    {
                    	break;
                    }
				}

                case (uint)eVALUETYPE.u32Heater4TempR:
                {
                    if(u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {	
                        // EPO3 stages report NaN for heater 4. Other groups break out of the
                        // switch and get 1.0.
                        return(float.NaN);
                    }
                    else
                    {
                      	break;
                    }
				}

		        case (uint)eVALUETYPE.u32CMS196Light:
		        {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
		            {
 						// The status is shifted but not masked, so any higher bits come along too.
 						// For example, a status of 0x100 returns 1 and 0x300 returns 3. The
 						// fill-signal cases below shift the same way.
 						return(CorStage.u32CorStatus >> 8);
                    }
                    else
                    {
                    	break;
                    }
				}

                case (uint)eVALUETYPE.u32CMS196Status:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.u32CorStatus);
                    }
                    else
                    {
                    	break;
                    }
				}

			    case (uint)eVALUETYPE.u32CMS196Errors:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.uErrors.u32All);
                    }
                    else
                    {
                    	break;
                    }
				}


			    case (uint)eVALUETYPE.u32CMS196SampleDewarFillSignal:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.u32CorStatus >> 9); 
                    }
                    else
                    {
                    	break;
                    }
				}

			    case (uint)eVALUETYPE.u32CMS196MainDewarFillSignal:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                        return(CorStage.u32CorStatus >> 10);
                    }
                    else
                    {
                    	break;
                    }
				}

			    case (uint)eVALUETYPE.u32CMS196CondensorLedLevel:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                    	// Returns the level SetValue last accepted, which starts at 0.
                    	return(u16CondenserLedLevel);
                    }
                    else
                    {
                    	break;
                    }
				}

			    case (uint)eVALUETYPE.u32TestMotion:
			    {
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                    	return(u16CorTestMotion);
                    }
                    else
                    {
                    	break;
                    }
				}

				case (uint)eVALUETYPE.u32XYMotorFeedbackMode:
				{
                    if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                    {
                    	return(u16XYFeedbackMode);
                    }
                    else
                    {
                    	break;
                    }
				}														
            
                case (uint)eVALUETYPE.u32XMotorVelRW:
                {
                    if(u16MotXSlot == 65535)
                    { 
                        return(0);
                    }
                    else
                    {
                    	// A zero velocity is replaced by the cable's default speed and kept.
                    	// StartMotors then sends that default. A velocity of 0 set through
                    	// SetValue also reverts to the default on the next read.
                    	if (fXVel == 0.0f)
                    	{
                    		fXVel = MotSlot[u16MotXSlot].Cable.fDefSpeed;
                    	}
						return(fXVel);
                    }
                }
           
                case (uint)eVALUETYPE.u32YMotorVelRW:
                {
                    if(u16MotYSlot == 65535)
                    { 
                        return(0);
                    }
                    else
                    {
                    	if (fYVel == 0.0f)
                    	{
                    		fYVel = MotSlot[u16MotYSlot].Cable.fDefSpeed;
                    	}
						return(fYVel);
                    }
			    }

           		default:
				{
					return 1.0f;
				}
            }
            // Reached by the cases above that break out of the switch.
            return 1.0f;
		}

		/// <summary>
		/// Pass a value to the dll
		/// </summary>
		/// <param name="u32ValueType">the value type to set</param>
		/// <param name="fValue">the new value</param>
		/// <returns>false if the value type is unknown, the value is out of range or the hardware is missing</returns>
		public bool SetValue(UInt32 u32ValueType, Single fValue)
		{
			// Only the default case clears bResult. Every specific rejection returns false
			// directly.
			bool bResult = true;
			

			// Comparisons with NaN are always false, so the range checks below would let NaN
			// through. Infinity is excluded here as well, before any case runs.
			if(Single.IsNaN(fValue) || Single.IsInfinity(fValue))
			{

				return false;
			}
            switch (u32ValueType)
            {
                case (uint)eVALUETYPE.u32Heater1RateRW:
                    {
                        // The lower bound of 0.01 matches GetMinValue for the rate, and the upper
                        // bound comes from the cable data.
                        if (fValue < 0.01 || fValue > ContInfo.Cable.fMaxRate)
                        {
                            return false;
                        }
                        // The rate is stored before the running check. When the controller is
                        // stopped nothing is queued here, and StartHeating sends the stored rate
                        // later.
                        fRate = fValue;
                        if ((Running.uStatus.u32All & (uint)TStatus.RUNNING_BIT) != 0)
                        {
                            Command.u16Cmd[0] = (int)TCommands.u16WriteHeater1RateCmd;
                            Command.fValue[0] = fValue;
                            Command.u16Cmd[1] = 0;
                            SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);

                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32Heater1LimitRW:
                    {
                        if (fValue < ContInfo.Cable.fMinLimit || fValue > ContInfo.Cable.fMaxLimit)
                        {
                            return false;
                        }
                        fLimit = fValue;
                        if ((Running.uStatus.u32All & (uint)TStatus.RUNNING_BIT) != 0)
                        {
                            Command.u16Cmd[0] = (int)TCommands.u16WriteHeater1LimitCmd;
                            Command.fValue[0] = fValue;
                            Command.u16Cmd[1] = 0;
                            SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32HoldTimeRW:
                    {
                        // The upper bound is 999 h 59 min 59 s, which is 3,599,999 seconds, the
                        // same value GetMaxValue returns.
                        if (fValue < 0 || fValue > ((999 * 60 * 60) + (59 * 60) + 59))
                        {
                            return false;
                        }

                        // Unlike rate and limit, hold time is queued whether or not heating is
                        // running.
                        fHoldTime = fValue;
                        Command.u16Cmd[0] = (int)TCommands.u16WriteHoldTimeCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                    }
                    break;

                case (uint)eVALUETYPE.u32XMotorLimitRW:
                    {
                        // The bounds come from GetMaxValue and GetMinValue. With no X slot both
                        // are 0, so only 0 passes.
                        if (GetMaxValue((uint)eVALUETYPE.u32XMotorLimitRW) < fValue ||
                            GetMinValue((uint)eVALUETYPE.u32XMotorLimitRW) > fValue)
                        {
                            return false;
                        }

                        if ((Running.u64DllStatus & (ulong)TStatus.MOTORX_BIT) != (int)TStatus.MOTOR_RUNNING_BIT)
                        {
                            Command.u16Cmd[0] = (int)TCommands.u16WriteXMotorVelCmd;
                            Command.fValue[0] = fXVel;
                            Command.u16Cmd[1] = (int)TCommands.u16WriteXMotorLimitCmd;
                            Command.fValue[1] = fValue;
                            Command.u16Cmd[2] = 0;
                            SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        }
                        // The target is stored even when no command was queued above, so a later
                        // StartMotors sends it.
                        fXPosn = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32YMotorLimitRW:
                    {
                        if (GetMaxValue((uint)eVALUETYPE.u32YMotorLimitRW) < fValue ||
                            GetMinValue((uint)eVALUETYPE.u32YMotorLimitRW) > fValue)
                        {
                            return false;
                        }

                        if ((Running.u64DllStatus & (ulong)TStatus.MOTORY_BIT) != (int)TStatus.MOTOR_RUNNING_BIT)
                        {
                            Command.u16Cmd[0] = (int)TCommands.u16WriteYMotorVelCmd;
                            Command.fValue[0] = fYVel;
                            Command.u16Cmd[1] = (int)TCommands.u16WriteYMotorLimitCmd;
                            Command.fValue[1] = fValue;
                            Command.u16Cmd[2] = 0;
                            SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        }
                        fYPosn = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstMotorLimitRW:
                    {
                        if ((Running.u64DllStatus & (ulong)TStatus.TEST_RUNNING_BIT) != (int)TStatus.MOTOR_RUNNING_BIT)
                        {
                            Command.u16Cmd[0] = (int)TCommands.u16WriteXMotorVelCmd;
                            Command.fValue[0] = fXVel;
                            Command.u16Cmd[1] = (int)TCommands.u16WriteXMotorLimitCmd;
                            Command.fValue[1] = fValue;
                            Command.u16Cmd[2] = 0;
                            SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        }
                        // This writes the same field as the X axis limit. The tensile path of
                        // StartMotors turns it into distance and direction.
                        fXPosn = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstForceLimitRW:
                    {
                        // The maximum is the fitted force gauge's range.
                        if (GetMaxValue((uint)eVALUETYPE.u32TstForceLimitRW) < fValue || fValue < 0)
                        {
                            return false;
                        }
                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstForceLimitCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        // Cached only after the write is queued, for GetValue and for a later
                        // force-mode start.
                        fTstForceLimit = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstPidKpRW:
                    {
                        // Accepts 0 through 500 inclusive. The Ki and Kd cases below use the same
                        // pattern with a maximum of 50.
                        if (GetMaxValue((uint)eVALUETYPE.u32TstPidKpRW) < fValue || fValue < 0)
                        {
                            return false;
                        }

                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstPidKpCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        fTstKp = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstPidKiRW:
                    {
                        if (GetMaxValue((uint)eVALUETYPE.u32TstPidKiRW) < fValue || fValue < 0)
                        {
                            return false;
                        }

                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstPidKiCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        fTstKi = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstPidKdRW:
                    {
                        if (GetMaxValue((uint)eVALUETYPE.u32TstPidKdRW) < fValue || fValue < 0)
                        {
                            return false;
                        }

                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstPidKdCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        fTstKd = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32XMotorVelRW:
                    {
                        // Negative values are rejected and zero is accepted. GetValue later turns
                        // a stored zero into the cable's default speed.
                        if (GetMaxValue((uint)eVALUETYPE.u32XMotorVelRW) < fValue || fValue < 0)
                        {
                            return false;
                        }
                        Command.u16Cmd[0] = (int)TCommands.u16WriteXMotorVelCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        fXVel = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32YMotorVelRW:
                    {
                        if (GetMaxValue((uint)eVALUETYPE.u32YMotorVelRW) < fValue || fValue < 0)
                        {
                            return false;
                        }
                        Command.u16Cmd[0] = (int)TCommands.u16WriteYMotorVelCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((UInt16)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        fYVel = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32TstMotorVelRW:
                    {
                        if (GetMaxValue((uint)eVALUETYPE.u32TstMotorVelRW) < fValue || fValue < 0)
                        {
                            return false;
                        }
                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteTstVelCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((ushort)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        // The tensile velocity is kept in fXVel, so it also becomes the X axis
                        // velocity. The tensile path of StartMotors reads it from there.
                        fXVel = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32VacMotorLimitRW:
                    {
                        // Without a vacuum motor slot the value is rejected.
                        if (u16MotVacSlot == 65535)
                        {
                            return false;
                        }
                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteVacMotorLimitCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((ushort)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                    }
                    break;

                case (uint)eVALUETYPE.u32VacuumLimitRW:
                    {
                        // Without a vacuum slot the value is rejected before anything is stored.
                        if (u16VacSlot == 65535)
                        {
                            return false;
                        }
                        // Example: 50 with the vent-fixed bit clear is stored, nothing is queued,
                        // and the method returns true; StartVacuum sends it later. 50 with the bit
                        // set is stored and queued. 2000 or 0.0001 is queued at once, but
                        // fVacLimit keeps its old value.
                        if (fValue > GOTOMAXVAC && fValue < GOTOATMOS)
                        {
                            fVacLimit = fValue;
                            if ((VacStage.uStatus.u32All & (uint)TVacStatus.VENT_FIXED_BIT) != (int)TVacStatus.VENT_FIXED_BIT)
                                break;
                        }
                        Command.u16Cmd[0] = (ushort)TCommands.u16WriteVacLimitCmd;
                        Command.fValue[0] = fValue;
                        Command.u16Cmd[1] = 0;
                        SendCommand((ushort)TCommands.u16CommandSetCmd,
                                    (ushort)Marshal.SizeOf(Command), 0, 0, Command);

                    }
                    break;


                case (uint)eVALUETYPE.u32SampleRefOneRW:
                    {
                        // These cases only stage a point in fSampleCals and queue nothing.
                        // SaveSampleCals checks all points together and commits them.
                        fSampleCals[1] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleRefTwoRW:
                    {
                        fSampleCals[2] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleRefThreeRW:
                    {
                        fSampleCals[3] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleRefFourRW:
                    {
                        fSampleCals[4] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleRefFiveRW:
                    {
                        fSampleCals[5] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleActOneRW:
                    {
                        fSampleCals[8] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleActTwoRW:
                    {
                        fSampleCals[9] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleActThreeRW:
                    {
                        fSampleCals[10] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleActFourRW:
                    {
                        fSampleCals[11] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32SampleActFiveRW:
                    {
                        fSampleCals[12] = fValue;
                    }
                    break;

                case (uint)eVALUETYPE.u32CMS196Light:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            // Acts only on EPO3 stages. The value is truncated to ushort and
                            // passed as a parameter with no payload. On other groups nothing is
                            // sent, yet the method returns true.
                            SendCommand((ushort)TCommands.u16CorLedLightLevel, 0 /*on or off*/, (ushort)fValue /*percentage light brightness /max light level */, 0, null);
                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32CMS196Heater:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            SendCommand((ushort)TCommands.u16CorLed1WLevel, 0, (ushort)fValue, 0, null);
                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32CMS196Solenoid:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            SendCommand((ushort)TCommands.u16CorLed561NmLevel, 0, (ushort)fValue, 0, null);
                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32CMS196CondensorLedLevel:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            // Truncation applies first, so 55.9 becomes 55. Levels outside 0–100
                            // are ignored with nothing sent, and the method still returns true.
                            int iConLevel = (int)fValue;
                            if (iConLevel >= 0 && iConLevel <= 100)
                            {
                                u16CondenserLedLevel = (ushort)iConLevel; // this is for the get function to work
                                SendCommand((ushort)TCommands.u16CorCondenserLight, 0, (ushort)fValue, 0, null);
                            }
                        }

                    }
                    break;

                case (uint)eVALUETYPE.u32TestMotion:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            int iTestMotionValue = (int)fValue;
                            // Only 0 or 1 after truncation is accepted. For example, 0.7 becomes 0
                            // and 1.9 becomes 1.
                            if (iTestMotionValue >= 0 && iTestMotionValue <= 1)
                            {
                                u16CorTestMotion = (ushort)iTestMotionValue; // this is for the get function to work
                                SendCommand((ushort)TCommands.u16CorMotorTestMotion, 0, (ushort)fValue, 0, null);
                            }
                        }
                    }
                    break;

                case (uint)eVALUETYPE.u32XYMotorFeedbackMode:
                    {
                        if (u16StageGroup == (uint)TUnits.REMOTE_UNIT_EPO3_STAGE)
                        {
                            int iControlMode = (int)fValue;
                            if (iControlMode >= 0 && iControlMode <= 1)
                            {
                                u16XYFeedbackMode = (ushort)iControlMode; // this is for the get function to work
                                SendCommand((ushort)TCommands.u16CorXYMotorFeedbackMode, 0, (ushort)iControlMode, 0, null);
                            }
                        }

                    }
                    break;								

                case (uint)eVALUETYPE.u32HumidityLimitRW:
                    {
                        // Inclusive 0–100. Unlike the EPO3 settings above, an out-of-range value
                        // here returns false.
                        if (fValue >= 0.0f && fValue <= 100.0f)
                        {
                            Command.u16Cmd[0] = (ushort)TCommands.u16WriteRhSetPointCmd;
                            Command.fValue[0] = fValue;
                            Command.u16Cmd[1] = 0;
                            SendCommand((ushort)TCommands.u16CommandSetCmd,
                                        (ushort)Marshal.SizeOf(Command), 0, 0, Command);
                        }
                        else return false;
                    }
                    break;

                default:
                    {
                        // Unknown types, and read-only types that have no case here, return false.
                        bResult = false;
                    }
                    break;
            }
			return bResult;
		}		

		/// <summary>
		/// Runs only when the staged points pass CheckSampleCalPairs, which also copies them into
		/// the cable data. Then it queues PARALLAX_CHANNELS entries that all use the same command
		/// code. The terminator is written at index PARALLAX_CHANNELS, so u16Cmd must hold at least
		/// one more entry than that.
		/// </summary>
		public bool SaveSampleCals()
		{
			if(CheckSampleCalPairs() == true)
			{
				for(ushort i = 0; i < (int)TLimit.PARALLAX_CHANNELS; i++)
				{
					Command.u16Cmd[i] = (int)TCommands.u16SetThermocoupleCalParamsCmd;
					// Values are read from the cable array after CheckSampleCalPairs has copied
					// fSampleCals into it. That is why the check has to run before this loop.
					Command.fValue[i] = ContInfo.Cable.fSampleCal[i + (int)TLimit.CAL_HEATER1_TEMP_REF_ONE];
				}
				Command.u16Cmd[(uint)TLimit.PARALLAX_CHANNELS] = 0;	// mandatory last entry to mark end of command
				SendCommand((ushort)TCommands.u16CommandSetCmd,		// Send command into the dll message queue
								(ushort)Marshal.SizeOf(Command), 0, 0, Command);
				return true;
			}
			return false;	
		}
		/// <summary>
		/// Four overlapping checks chain the five point pairs, comparing 1 with 2, 2 with 3, 3 with
		/// 4, and 4 with 5. Only when all four pass are the staged values copied. A failure leaves
		/// the cable data untouched.
		/// </summary>
		private bool CheckSampleCalPairs()
		{
			if(CheckSampleCalPairSet(fSampleCals[1],fSampleCals[8],
									 fSampleCals[2],fSampleCals[9]) == true)
			{
				if(CheckSampleCalPairSet(fSampleCals[2],fSampleCals[9],
				    					 fSampleCals[3],fSampleCals[10]) == true)
				{
					if(CheckSampleCalPairSet(fSampleCals[3],fSampleCals[10],
					    					 fSampleCals[4],fSampleCals[11]) == true)
					{
						if(CheckSampleCalPairSet(fSampleCals[4],fSampleCals[11],
											     fSampleCals[5],fSampleCals[12]) == true)
						{
							// Copies every entry of fSampleCals, including indices this class
							// never writes.
							for(int i=0;i<fSampleCals.Length;i++)
							{
								ContInfo.Cable.fSampleCal[i + (int)TValueTypesCorrectionRange.CAL_HEATER1_TEMP_REF_ONE] = fSampleCals[i];
							}
							return true;
						}

					}

				}

			}
			return false;
		}
		/// <summary>
		/// Each pair's reference and actual must be within 20 of each other. Both values of the
		/// second pair must also be greater than both values of the first, so the points rise
		/// strictly from set to set.
		/// </summary>
		private bool CheckSampleCalPairSet(float fRef1, float fAct1, float fRef2, float fAct2)
		{
			if(CheckSampleCalPairSetDiff(fRef1,fAct1) == true)
			{
				if(CheckSampleCalPairSetDiff(fRef2,fAct2) == true)
				{
					if(CheckSampleCalPairSetSpacing(fRef1,fAct1,fRef2) == true)
					{
						if(CheckSampleCalPairSetSpacing(fRef1,fAct1,fAct2) == true)
						{
							return true;
						}
					}	
				}
			}
			return false;
		}
		private bool CheckSampleCalPairSetDiff(float fRef1, float fAct1)
		{
			// A difference of exactly 20 passes. For example, ref 100 with act 120 passes, while
			// act 120.5 fails.
			if(Math.Abs(fRef1-fAct1) > 20.0f)
			{
				return false;
			}
			return true;
		}
		private bool CheckSampleCalPairSetSpacing(float fRef1, float fAct1, float fVal2)
		{
			// Strictly greater than both. For example, with a first pair of (100, 105), 148
			// passes, while 104 fails because it is not above 105.
			if(fVal2 > fRef1)
			{
				if(fVal2 > fAct1)
				{
					return true;
				}
			}
			return false;
		}
		public bool SetLnpMode( bool bAuto )
		{								
			// Auto mode sends 255 and manual mode sends 0, each as a single entry.
			Command.u16Cmd[0] = (int)TCommands.u16LnpModeCmd;
			if(bAuto == true)
			{
				Command.fValue[0] = 255.0f;
			}
			else
			{
				Command.fValue[0] = 0.0f;
			}
			Command.u16Cmd[1] = 0;
			SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			return true;
		}
		public bool SetLnpSpeed( UInt32 u32Speed )
		{
			Command.u16Cmd[0] = (int)TCommands.u16LnpModeCmd;
			Command.fValue[0] = u32Speed;
			Command.u16Cmd[1] = 0;
			SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			return true;
		}

		public bool ApplySampleCals( bool bApply )
		{
			// bApply becomes 0 or 1 and is passed as a parameter with no payload, so the shared
			// Command buffer is not touched.
			SendCommand((ushort)TCommands.u16WriteCalParamsEnabledCmd,		
							0, Convert.ToUInt16(bApply), 0, null);
                    
			return true;
		}

        public bool SetSimulationMode( UInt32 u32SimulationType)
		{
			// Only stores the choice in the inherited field. Nothing is sent here.
			u32SimWhichStage = u32SimulationType;	
			return true;
		}
		/// <summary>
		/// Start Humidity Desiccant
		/// bool bStart:
		/// start the humidity method, as parameter, true or false
		/// a false return means nothing was done because the heating is currently running,
		/// a false return means nothing was done because the humidity limit is achieved and they are 
		/// tring to start it again.
		/// a false return means they are stopping it but it is not active
		/// </summary>
		public bool StartHumidityDesiccantConditioning( bool bStart )
		{
			// This check runs before bStart is looked at, so a stop request is also refused while
			// heating is running.
			if(Convert.ToBoolean(Running.uStatus.u32All & (uint)TStatus.RUNNING_BIT) == true)
			{
				// Humidity generation and Humidity conditioning are mutually exclusive. 
				return false;
			}
			// The limit-achieved bit decides which direction is allowed. When it is set only a
			// stop is allowed, which sends 0. When it is clear only a start is allowed, which
			// sends 3600.
			if(Convert.ToBoolean(RhUnit.uStatus.u32All & (uint)TRhStatus.LIMIT_ACHIEVED_BIT) == true)
			{
				if(bStart == true)		// can't turn on while running at 100%
				{
					return false;
				}
				Command.fValue[0] = 0.0f;
			}
			else
			{
				if(bStart == false)	// can't turn off when not running
				{
					return false;
				}
                Command.fValue[0] = 3600.0f; // Start at low setpoint to spool off
			}

			// The value in slot 0 was chosen above, and the command code is written afterwards to
			// complete the entry.
			Command.u16Cmd[0] = (ushort)TCommands.u16WriteRhDesiccantCmd;
			Command.u16Cmd[1] = 0;
			SendCommand((UInt16)TCommands.u16CommandSetCmd,			//	Send command into the dll message queue
							(ushort)Marshal.SizeOf(Command), 0, 0, Command);
			return true;

		}

		public bool SetTstMode(bool bForce)
		{
			// No command is sent. The choice takes effect on the next start through StartMotors.
			bTstMode = bForce;
			return true;
		}
		public bool CalibrateTstDistance()
		{
			// The calibrate command carries no payload.
			SendCommand((UInt16)TCommands.u16TestMotorCalibrateCmd,
						0, 0, 0,null);					// Send command into the dll message queue

			return true;
		}

	}
}
