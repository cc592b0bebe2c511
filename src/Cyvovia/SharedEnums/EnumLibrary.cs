namespace Cyvovia.SharedEnums
{
    // ---- CONTROLLERCONFIG --------------------------------------------------
    /// <summary>
    /// Enum describing configuration of the attached controller
    /// </summary>
    // ReSharper disable once EnumUnderlyingTypeIsInt
    public enum eCONTROLLERCONFIG : int
    {
        /// <summary>
        /// Set if the controller supports a heater
        /// </summary>
        u64SupportsHeater = 0,
        /// <summary>
        /// Set if the controller supports a second heater
        /// </summary>
        u64SupportsDualHeater = 1,
        /// <summary>
        /// Set if the controller is ready for vacuum control
        /// </summary>
        u64VacuumReady = 10,
        /// <summary>
        /// Set if the controller is ready for DSC
        /// </summary>
        u64DscReady = 13,
        /// <summary>
        /// Set if the controller is ready for an x-motor
        /// </summary>
        u64XMotorReady = 14,
        /// <summary>
        /// Set if the controller is ready for a y-motor
        /// </summary>
        u64YMotorReady = 15,
        /// <summary>
        /// Set if the controller is ready for MV
        /// </summary>
        u64MVReady = 17,
        /// <summary>
        /// Set if the controller is ready for a tensile stage
        /// </summary>
        u64TensileReady = 18,
        /// <summary>
        /// Set if the controller is ready for a graded stage
        /// </summary>
        u64GradedReady = 19,
        /// <summary>
        /// Set if the controller is ready for an LNP
        /// </summary>
        u64LnpReady = 36,
        /// <summary>
        /// Set if the controller is ready for humidity control
        /// </summary>
        u64HumidityReady = 46
    }

    // ---- STATUS ------------------------------------------------------------
    /// <summary>
    /// Enum describing the status bits reported by the controller
    /// </summary>
    // ReSharper disable once EnumUnderlyingTypeIsInt
    public enum eSTATUS : int
    {
        /// <summary>
        /// Set if the controller reports an error
        /// </summary>
        u64ControllerError = 0,
        /// <summary>
        /// Set if the first heater has reached its ramp setpoint
        /// </summary>
        u64Heater1RampSetpoint = 1,
        /// <summary>
        /// Set if the first heater has been started
        /// </summary>
        u64Heater1Started = 2,
        /// <summary>
        /// Set if the second heater has reached its ramp setpoint
        /// </summary>
        u64Heater2RampSetpoint = 3,
        /// <summary>
        /// Set if the second heater has been started
        /// </summary>
        u64Heater2Started = 4,
        /// <summary>
        /// Set if the vacuum has reached its setpoint
        /// </summary>
        u64VacuumSetPoint = 5,
        /// <summary>
        /// Set if vacuum control has been started
        /// </summary>
        u64VacuumControlStarted = 6,
        /// <summary>
        /// Set if MV is at max vacuum
        /// </summary>
        u64MvMaxVac = 7,
        /// <summary>
        /// Set if MV is at atmosphere
        /// </summary>
        u64MvAtmos = 8,
        /// <summary>
        /// Set if the humidity has reached its ramp setpoint
        /// </summary>
        u64HumidityRampSetpoint = 9,
        /// <summary>
        /// Set if humidity control has been started
        /// </summary>
        u64HumidityControlStarted = 10,
        /// <summary>
        /// Set if LNP cooling has been started
        /// </summary>
        u64LnpCoolingStarted = 11,
        /// <summary>
        /// Set if LNP cooling is automatic
        /// </summary>
        u64LnpCoolingAuto = 12,
        /// <summary>
        /// Set if the humidity desiccant is being conditioned
        /// </summary>
        u64HumidityDesiccantConditioning = 14,
        /// <summary>
        /// Set if the x-motor is at its minimum
        /// </summary>
        u64XMotorMin = 41,
        /// <summary>
        /// Set if the x-motor is at its maximum
        /// </summary>
        u64XMotorMax = 42,
        /// <summary>
        /// Set if the x-motor has stopped
        /// </summary>
        u64XMotorStopped = 43,
        /// <summary>
        /// Set if the y-motor is at its minimum
        /// </summary>
        u64YMotorMin = 44,
        /// <summary>
        /// Set if the y-motor is at its maximum
        /// </summary>
        u64YMotorMax = 45,
        /// <summary>
        /// Set if the y-motor has stopped
        /// </summary>
        u64YMotorStopped = 46,
        /// <summary>
        /// Set if the tensile motor is at its minimum
        /// </summary>
        u64TstMotorMin = 47,
        /// <summary>
        /// Set if the tensile motor is at its maximum
        /// </summary>
        u64TstMotorMax = 48,
        /// <summary>
        /// Set if the tensile motor has stopped
        /// </summary>
        u64TstMotorStopped = 49,
        /// <summary>
        /// Set if sample calibration is applied
        /// </summary>
        u64SampleCal = 50,
        /// <summary>
        /// Set if the tensile motor distance is calibrated
        /// </summary>
        u64TstMotorDistCal = 51
    }

    // ---- STAGECONFIG -------------------------------------------------------
    /// <summary>
    /// Enum describing configuration of attached stage
    /// </summary>
    // ReSharper disable once EnumUnderlyingTypeIsInt
    public enum eSTAGECONFIG : int
    {
        /// <summary>
        /// Set if a standard stage type is attached
        /// </summary>
        u64StandardStage = 0,
        /// <summary>
        /// Set if a high temperature stage type is attached
        /// </summary>
        u64HighTempStage = 1,
        /// <summary>
        /// Set if a Peltier cooled stage type is attached
        /// </summary>
        u64PeltierStage = 2,
        /// <summary>
        /// Set if a graded cooled stage type is attached
        /// </summary>
        u64GradedStage = 3,
        /// <summary>
        /// Set if a tensile stage type is attached
        /// </summary>
        u64TstStage = 4,
        /// <summary>
        /// Set if a differential scanning calorimetry stage is attached
        /// </summary>
        u64DSCStage = 5,
        /// <summary>
        /// Set if a warming stage is attached
        /// </summary>
        u64WarmStage = 6,
        /// <summary>
        /// Set if an ITO coated glass stage is attached
        /// </summary>
        u64ItoStage = 7,
        /// <summary>
        /// Set if a rheometer stage is attached
        /// </summary>
        u64CssStage = 8,
        /// <summary>
        /// Set if a correlative stage is attached
        /// </summary>
        u64CorrStage = 9,

        /// <summary>
        /// Set if the attached stage supports manual lnp control
        /// </summary>
        u64SupportsLNPMan = 21,

        /// <summary>
        /// Set if the attached stage supports automatic lnp control
        /// </summary>
        u64SupportsLNPAuto = 22,

        /// <summary>
        /// Set if the attached stage needs two LNPs
        /// </summary>
        u64RequiresDualLNP = 23,

        /// <summary>
        /// Set if the attached stage operates LNPs independently
        /// </summary>
        u64SupportsIndependentDualLNPControl = 24,

        /// <summary>
        /// Set if first heater is present
        /// </summary>
        u64Heater1Present = 26,
        /// <summary>
        /// Set if the attached stage supports temperature control
        /// </summary>
        u64Heater1SupportsTemperatureControl = 27,
        /// <summary>
        /// Set if the attached stage supports a roving probe separate from the heating element
        /// </summary>
        u64Heater1SupportsRovingProbe = 28,
        /// <summary>
        /// If the stage supports two heaters, this will set if the second is configured (Graded stages only)
        /// </summary>
        u64Heater2Present = 36,
        /// <summary>
        /// Set if the stage supports a cooling water input
        /// </summary>
        u64CoolingWaterSensorPresent = 46,
        /// <summary>
        /// Set if a home post is present
        /// </summary>
        u64HomePostPresent = 47,
        /// <summary>
        /// Set if the stage supports a vacuum pump
        /// </summary>
        u64SupportsVacuum = 48,
        /// <summary>
        /// Set if the stage supports an x-motor
        /// </summary>
        u64XMotorPresent = 49,
        /// <summary>
        /// Set if the stage supports a y-motor
        /// </summary>
        u64YMotorPresent = 50,
        /// <summary>
        /// Set if the stage supports a z-motor  (this is the vac motor on non-motorised stages)
        /// </summary>
        u64ZMotorPresent = 51,
        /// <summary>
        /// Set if the attached stage supports humidity control
        /// </summary>
        u64SupportsHumidity = 52
    }


    // ReSharper disable once EnumUnderlyingTypeIsInt
    internal enum eCAMERATYPE : int
    {
        /// <summary>
        /// Zero means no camera, which is also the value of default(eCAMERATYPE).
        /// </summary>
        NONE = 0,
        POINTGREY = 1,
        QIMAGING = 2
    }

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once EnumUnderlyingTypeIsInt
    internal enum eCMSERROR : int
    {
        /// <summary>
        /// Each error takes its own bit, 0 to 9, so several can be reported together. For example,
        /// MainSensorOC | DewarEmpty is 0x101. Test each bit with a mask rather than by equality.
        /// </summary>
        MainSensorOC = 1 << 0,
        MainSensorOver = 1 << 1,
        LN2SwitchSensorOC = 1 << 2,
        LN2SwitchSensorOver = 1 << 3,
        DewarSensorOC = 1 << 4,
        DewarSensorOver = 1 << 5,
        BaseSensorOC = 1 << 6,
        BaseSensorOver = 1 << 7,
        DewarEmpty = 1 << 8,
        /// <summary>
        /// Bit 9 (0x200) is the highest error bit, so a full set of these errors fits in 0x3FF.
        /// </summary>
        MotorPosnError = 1 << 9
    }


    // ---------- Status for CMS96 ------

    // ReSharper disable once EnumUnderlyingTypeIsInt
    // ReSharper disable once InconsistentNaming
    internal enum eCMSSTATUS : int
    {
        /// <summary>
        /// Values 0 to 5 are a mode number in the low bits, not flags. They must be compared after
        /// masking off the flag bits from 8 upward, because LedState and the solenoid bits can be
        /// set at the same time.
        /// </summary>
        On = 0,
        OnNoLN2 = 1,
        Prime = 2,
        AutoTopUp = 3,
        WarmingUp = 4,
        WarmingUpFromCupboard = 5,
        /// <summary>
        /// The flags start at bit 8, leaving bits 3 to 7 clear between the mode values (which fit
        /// in 3 bits) and the flags.
        /// </summary>
        LedState = 1 << 8,
        SolenoidOn = 1 << 9,
        ExtSolenoidOn = 1 << 10,
        /// <summary>
        /// Bit 14 (0x4000), matching eSTGCABLECONFIG.u32Unused.
        /// </summary>
        u32Unused = 1 << 14
    }

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once EnumUnderlyingTypeIsInt
    internal enum eDATASTATUS : int
    {
        /// <summary>
        /// Independent single-bit flags, 0x001 to 0x200. Any combination is meaningful, so test
        /// with a mask.
        /// </summary>
        bUnitsChanged = 1 << 0,
        bVacPressureGaugePresent = 1 << 1,
        bRhPresent = 1 << 2,
        bShowImages = 1 << 3,
        bShowIntensity = 1 << 4,
        bShowTriggers = 1 << 5,
        bShowTasc = 1 << 6,
        bShowDSCCal = 1 << 7,
        bShowWSC96StageB = 1 << 8,
        bShowWSC96Probe = 1 << 9
    }


    // ReSharper disable once EnumUnderlyingTypeIsInt
    // ReSharper disable once InconsistentNaming
    internal enum eIMAGEFORMAT : int
    {
        /// <summary>
        /// Windows Bitmap format
        /// </summary>
        BMP,

        /// <summary>
        /// JPEG format
        /// </summary>
        JPEG,

        /// <summary>
        /// TIFF format
        /// </summary>
        TIFF
    }

    // ReSharper disable once EnumUnderlyingTypeIsInt
    // ReSharper disable once InconsistentNaming
    internal enum eSTAGEGROUP : int
    {
        /// <summary>
        /// Groups are numbered 0 to 15 in declaration order, with DSCV2STAGE as 15. Inserting a
        /// member shifts all later values.
        /// </summary>
        STDSTAGE= 0,
        PESTAGE,
        GSSTAGE,
        DSCSTAGE,
        VACSTAGE,
        PSTAGE,
        MDSSTAGE,
        TSTSTAGE,
        CSSSTAGE,
        TCSTAGE,
        WARMSTAGE,
        CORSTAGE,
        ITOSTAGES,
        TCVACSTAGE,
        TSTV2STAGE,
        DSCV2STAGE,
        /// <summary>
        /// NONE is 0x7FFF, the largest positive 16-bit signed value, so it stays clear of the
        /// sequential group numbers.
        /// </summary>
        NONE = 0x7FFF
    }

    // USB product IDs

    // ReSharper disable once InconsistentNaming
    internal enum eUSBPRODUCTID
    {
        /// <summary>
        /// T95 is 2, and the next five follow in order, giving COR95 = 7. Values 8 and 9 are
        /// unassigned before ISDARKFIELD1.
        /// </summary>
        T95 = 0x0002,
        LNP95,
        INC95,
        DC95,
        RH95,
        COR95,
        /// <summary>
        /// Pinned explicitly so the two image station IDs do not depend on the count of members
        /// above.
        /// </summary>
        ISDARKFIELD1 = 10,
        IS3TR = 11
    }

    // ---------- Stage configuration records ------
    // ReSharper disable once EnumUnderlyingTypeIsInt

    // ReSharper disable once InconsistentNaming
    internal enum eSTGCABLECONFIG : int
    {
        /// <summary>
        /// The low four bits (mask 0xF) form a field rather than a single flag, which is why the
        /// first single-bit flag starts at bit 4. Test it by masking with StageOK, not by a plain
        /// equality test on the whole word.
        /// </summary>
        StageOK = 0xF << 0,
        SensorA = 1 << 4,
        SensorB = 1 << 5,
        SensorC = 1 << 6,
        Relay = 1 << 7,
        Motorised = 1 << 8,
        PostFitted = 1 << 9,
        LnpCanBeUsed = 1 << 10,
        LnpManOnly = 1 << 11,
        SampleCal0 = 1 << 12,
        SampleCal1 = 1 << 13,
        /// <summary>
        /// SampleCalAll is the two-bit mask 0x3000 covering SampleCal0 and SampleCal1. Masking with
        /// it yields 0, 0x1000, 0x2000 or 0x3000.
        /// </summary>
        SampleCalAll = (1 << 12) | (1 << 13),
        /// <summary>
        /// Bit 14 (0x4000), the same value as eCMSSTATUS.u32Unused.
        /// </summary>
        u32Unused = 1 << 14
    }


    // ReSharper disable once InconsistentNaming
    internal enum eCMDT95 : int
    {
        ///<summary>
        /// 
        ///            Cmd_Link
        ///            (
        ///            0x00
        ///            )
        ///            Sent to request that the current controller should await drivers before comms proceed
        ///            
        ///</summary>
        CMDLINK = 0x0300,
        ///<summary>
        /// 
        ///            Cmd_Multi
        ///            (
        ///            0x00
        ///            )
        ///</summary>
        CMDMULT,
        ///<summary>
        /// 
        ///            Cmd_ResetLinkmsg
        ///            (
        ///            0x00
        ///            )
        ///            Discards any non-linking data from a micro and re-initialises its communications driver
        ///            
        ///</summary>
        CMDRESET,
        ///<summary>
        /// 
        ///            Cmd_StopAll
        ///            (
        ///            0x00
        ///            )
        ///            Aborts all current activity deasserting all the motion and heating commands receivced using
        ///            that connection only.
        ///            
        ///</summary>
        CMDSTOP,
        ///<summary>
        /// 
        ///            Cmd_Heat
        ///            (
        ///            f32 Rate_dps  Sets the required ramp rate for heating (between 0.1 and 50 dps)
        ///            f32 Temp_C    Sets the required setpoint
        ///            )
        ///            Sets the hot stage heater to start ramping up to a setpoint.
        ///            
        ///</summary>
        CMDHEAT,
        ///<summary>
        /// 
        ///            Cmd_Cool
        ///            (
        ///            f32 Rate_dps  Sets the required ramp rate for cooling (between 0.1 and 50 dps)
        ///            f32 Temp_C    Sets the required setpoint
        ///            )
        ///            Sets the stage heater to start ramping down to a setpoint.
        ///            
        ///</summary>
        CMDCOOL,
        ///<summary>
        /// 
        ///            Cmd_Hold
        ///            (
        ///            u16 Minutes   Sets the required hold time
        ///            )
        ///            Set the heater hold time in minutes.  If zero continuous operation.
        ///            
        ///</summary>
        CMDHOLD,
        ///<summary>
        /// 
        ///            Cmd_Restart
        ///            (
        ///            0x00
        ///            )
        ///            Resumes from a hold condition.
        ///            
        ///</summary>
        CMDRESN,
        /// <summary>
        /// Counting on from CMDLINK at 0x0300, CMDRESN is 0x307, so CMDMAINSFREQ is 0x308 and
        /// CMDLOCALMODE is 0x317. Inserting a member anywhere above shifts every later code by one.
        /// </summary>
        CMDMAINSFREQ,
        CMDVACUNIT,
        CMDTSTSHOWASFORCEDISTANCE,
        CMDTSTSTRAINENGUNITS,
        CMDTSTSTRAINPERCENT,
        CMDTSTSHOWCALBDATA,
        CMDENABLEOUTPUTS,
        CMDVTOTEXT,
        CMDVTOTIMEDATE,
        CMDVTOSTANDARD,
        CMDAPPLYSAMPLECAL,
        CMDTSTCALDISTANCE,
        CMDTSTCALFORCE,
        CMDCLEARPROGDEVICE,
        CMDSHOWPROGDEVICE,
        CMDLOCALMODE,
        ///<summary>
        /// 
        ///            Cmd_CorLight
        ///            (
        ///            f32 Light_pc  Percentage power for LED
        ///            )
        ///            
        ///</summary>
        CMDCORLIGHT,
        ///<summary>
        /// 
        ///            Cmd_CorHeater
        ///            (
        ///            f32 Heater_pc  Percentage power for heater
        ///            )
        ///            
        ///</summary>
        CMDCORHEATER,
        /// <summary>
        /// Follows CMDCORHEATER (0x319), so CMDCORSOLENOID is 0x31A and CMDCORCONDENSERLEDLEVEL is
        /// 0x31B.
        /// </summary>
        CMDCORSOLENOID,
        CMDCORCONDENSERLEDLEVEL,

        // Relative humidity comms messages

        CMDRH95HELLO,
        /// <summary>
        /// CMDRH95HELLO takes 0x31C, so the relative humidity block runs from 0x31D here to
        /// CMDRH95STARTSTOP at 0x328.
        /// </summary>
        CMDRH95INFO1,
        CMDRH95INFO2,
        CMDRH95CABLEINFO1,
        CMDRH95CABLEINFO2,
        CMDRH95CABLEINFO3,
        CMDRH95DATA,
        CMDRH95SETRH,
        CMDRH95SETTUBETEMP,
        CMDRH95SETWATERTEMP,
        CMDRH95SETDRYTIME,
        CMDRH95SETSWAPTIME,
        CMDRH95STARTSTOP,

        /// <summary>
        /// Continues at 0x329. Blank lines between groups are cosmetic only and add no gap in the
        /// numbering.
        /// </summary>
        CMDMODDSCSETPERIODAMPL,

        CMDTESTMOTION,

        CMDMOTORFEEDBACKMODE,

        CMDRH95COLUMNDRYMODE,
        CMDPLUNGERPLUNGESEQUENCE,
        CMDPLUNGERTESTPLUNGESEQUENCE,
        CMDPLUNGERTESTBLOTSTART,

        CMDCORALARMVOLUME,
        CMDCORBODYLIMIT,
        CMDCORLASHWARNING,

        CMDSETLINKMODE,
        CMDLNP96HELLO,
        CMDSETLNP96SPEED,
        CMDPLUNGERATBLOTPOSN,
        /// <summary>
        /// The last command in this block is 0x337. Appending keeps the set below the 0x380 base of
        /// eCMDT95MULTI only while fewer than 72 more members are added.
        /// </summary>
        CMDSETBAUDRATE
    }

    // multi values

    // ReSharper disable once InconsistentNaming
    internal enum eCMDT95MULTI : int
    {
        /// <summary>
        /// Multi sub-codes start at 0x380. CMDPLUNGERINCDOWNPOSN is 0x3D4 and
        /// CMDSETMULTIPOINTSAMPLECALVALUES ends the run at 0x3D8, inside 0x380 to 0x3FF. This keeps
        /// them apart from the 0x0300 command block and the 0x04C0 info block.
        /// </summary>
        CMDSTART = 0x380,
        CMDNONE,
        CMDRATE,
        CMDLIMIT,
        CMDTIME,
        CMDPULSE,
        CMDPULSEINIT,
        CMDPULSEWIDTH,
        CMDLNPSPEED,
        CMDXPOS,
        CMDYPOS,
        CMDZPOS,
        CMDXVEL,
        CMDYVEL,
        CMDZVEL,
        CMDXSTOP,
        CMDYSTOP,
        CMDZSTOP,
        CMDVAC,
        CMDVACPOSN,
        CMDVACVEL,
        CMDVACSTARTSTOP,
        CMDXHOME,
        CMDYHOME,
        CMDXSETREF,
        CMDYSETREF,
        CMDRH,
        CMDRHDRYTIME,
        CMDRHSWAPTIME,
        CMDRHTPIPE,
        CMDRHTWATER,
        CMDSAMPLECALVALUES,
        CMDPUMP,
        CMDXYRECALL,
        CMDTSTTABLEMODE,
        CMDTSTFORCE,
        CMDTSTCYCLEPOSN,
        CMDTSTPOS,
        CMDTSTVEL,
        CMDTSTTABLEDIRN,
        CMDTSTNOTUSED,
        CMDTSTSTOP,
        CMDTSTOFFSETDISTANCE,
        CMDTSTOFFSETFORCE,
        CMDTSTPROP,
        CMDTSTINT,
        CMDTSTDERIV,
        CMDTSTVELMODE,
        CMDTSTSTEPMODE,
        CMDTSTCYCLEMODE,
        CMDTSTFORCEMODE,
        CMDTSTNONEMODE,
        CMDMDSTESTMOVE,
        CMDMDSSETCARRIER,
        CMDDEFSPEED,
        CMDTSTCALFORCEVALUE,
        CMDTSTSAMPLESIZE,
        CMDTSTJAWTOJAWSIZE,
        CMDCSSMODE,
        CMDCSSGAP,
        CMDCSSGAPVEL,
        CMDCSSSTRAIN,
        CMDCSSRATE,
        CMDCSSFREQ,
        CMDCSSDIRN,
        CMDCSSROTVEL,
        CMDCSSMAINMOTORCURRENT,
        CMDCSSGAPREF,
        CMDCSSGAPREGSET,
        CMDCSSGAPOVERRIDE,
        CMDCSSGAPMOTOROFF,
        CMDRHMANUALSETPOINT,
        CMDRHMANUALSTARTSTOP,
        CMDMDSSCAN,
        CMDPLUNGERHOME,
        CMDPLUNGERINCUBATOR,
        CMDPLUNGERETHANE,
        CMDPLUNGERHOLDER,
        CMDPLUNGERHOMESPEED,
        CMDPLUNGERTWEEZERSPEED,
        CMDPLUNGERGRIP,
        CMDPLUNGERRELEASE,
        CMDPLUNGERHOLDERDOWNPOSN,
        CMDPLUNGERETHANEUPPOSN,
        CMDPLUNGERINCDOWNPOSN,

        /// <summary>
        /// Blank lines do not reset numbering, so this continues at 0x3D5 straight after
        /// CMDPLUNGERINCDOWNPOSN.
        /// </summary>
        CMDPLUNGERBLOTON,
        CMDPLUNGERHOLDERDOWNFROMHOMEPOSN,

        CMDRHDRYMODESSTIME,

        CMDSETMULTIPOINTSAMPLECALVALUES,
    }

    /// <summary>
    /// Enumeration used to set/get values from the T95 controller
    /// </summary>
    public enum eVALUETYPE : uint
    {
        ///<summary>
        /// Reads the temperature of the first heater
        ///</summary>
        u32Heater1TempR = 0,
        ///<summary>
        /// Reads or sets the heating rate of the first heater
        ///</summary>       
        u32Heater1RateRW,
        ///<summary>
        /// Reads or sets the temperature limit
        ///</summary>
        u32Heater1LimitRW,
        ///<summary>
        /// Reads the heater power
        ///</summary>
        u32Heater1PowerR,
        ///<summary>
        /// Reads the LNP speed for the first heater
        ///</summary>
        u32Heater1LnpSpeedR,
        ///<summary>
        /// Reads the temperature of the second heater
        ///</summary>
        u32Heater2TempR,
        ///<summary>
        /// Reads the current cooling water sensor temperature
        ///</summary>       
        u32CoolingWaterTempR= 10,
        ///<summary>
        /// Reads the temperature of the humidity tube
        ///</summary>
        u32HumidityTempR,
        ///<summary>
        /// Reads the external vacuum pressure
        ///</summary>       
        u32VacuumR,
        ///<summary>
        /// Reads of sets the vacuum limit value
        ///</summary>       
        u32VacuumLimitRW,
        ///<summary>
        /// Reads the current humidity
        ///</summary>
        u32HumidityR,
        ///<summary>
        /// Sets the humidity limit control value
        ///</summary>
        u32HumidityLimitRW,
        ///<summary>
        /// Reads the x motor position in motor units
        ///</summary>
        u32XMotorPosnR,
        ///<summary>
        /// Reads the x motor velocity or sets the velocity when moving
        ///</summary>
        u32XMotorVelRW,
        ///<summary>
        /// Reads and sets the x motor limit position
        ///</summary>
        u32XMotorLimitRW,
        ///<summary>
        /// Reads the y motor position in motor units
        ///</summary>
        u32YMotorPosnR,
        ///<summary>
        /// Reads the y motor velocity or sets the velocity when moving
        ///</summary>
        u32YMotorVelRW,
        ///<summary>
        /// Reads and sets the y motor limit position
        ///</summary>
        u32YMotorLimitRW,
        ///<summary>
        /// Reads the z motor position in motor units
        ///</summary>
        u32ZMotorPosnR,
        ///<summary>
        /// Reads the z motor velocity or sets the velocity when moving
        ///</summary>
        u32ZMotorVelRW,
        ///<summary>
        /// Reads and sets the z motor limit position
        ///</summary>
        u32ZMotorLimitRW,
        ///<summary>
        /// Reads the vac/98 motor position
        ///</summary>
        u32VacMotorPosnR = 28,
        ///<summary>
        /// Reads the vac/98 motor velocity or sets the velocity when moving
        ///</summary>
        u32VacMotorVelRW,
        ///<summary>
        /// Reads and sets the vac/98 motor limit position
        ///</summary>
        u32VacMotorLimitRW,
        ///<summary>
        /// Reads the gs98 motor position
        ///</summary>
        u32GsMotorPosnR ,
        ///<summary>
        /// Reads the gs98 motor velocity or sets the velocity when moving
        ///</summary>
        u32GsMotorVelRW,
        ///<summary>
        /// Reads and sets the gs98 motor limit position
        ///</summary>
        u32GsMotorLimitRW,
        /// <summary>
        /// No explicit value is given, so the five ref/act sample pairs follow the gs98 limit at 33
        /// and take 34 to 43. Heater3 is then 44 and Dsc is 45.
        /// </summary>
        u32SampleRefOneRW,
        u32SampleActOneRW,
        u32SampleRefTwoRW,
        u32SampleActTwoRW,
        u32SampleRefThreeRW,
        u32SampleActThreeRW,
        u32SampleRefFourRW,
        u32SampleActFourRW,
        u32SampleRefFiveRW,
        u32SampleActFiveRW,
        ///<summary>
        /// Reads the temperature of the tester heater
        ///</summary>
        u32Heater3TempR,
        ///<summary>
        /// Reads the DSC value
        ///</summary>
        u32DscR,
        ///<summary>
        /// Reads the temperature of the trough heater
        ///</summary>
        u32Heater4TempR=44 + 7,
        ///<summary>
        /// Reads or sets the microscope illumination value
        ///</summary>       
        u32CMS196Light,
        ///<summary>
        /// Reads or sets heater value
        ///</summary>       
        u32CMS196Heater,
        ///<summary>
        /// Reads or sets solenoid value
        ///</summary>       
        u32CMS196Solenoid,
        ///<summary>
        /// Reads the external LN2 sensor(s)
        ///</summary>       
        u32CMS196SampleDewarFillSignal,
        ///<summary>
        /// Reads the current status including heater and solenoid
        ///</summary>       
        u32CMS196Status,
        ///<summary>
        /// Reads the current set of errors
        ///</summary>       
        u32CMS196Errors,
        /// <summary>
        /// Numbering continues from u32CMS196Errors at 57, so u32HoldTimeRW is 58 and
        /// u32TstForceGaugeR ends the list at 72.
        /// </summary>
        u32HoldTimeRW,
        u32HoldTimeLeftR,
        u32CMS196MainDewarFillSignal,
        u32CMS196CondensorLedLevel,
        u32TestMotion,
        u32XYMotorFeedbackMode,
        u32TstMotorPosnR,
        u32TstMotorVelRW,
        u32TstMotorLimitRW,
        u32TstForceR,
        u32TstForceLimitRW,
        u32TstPidKpRW,
        u32TstPidKiRW,
        u32TstPidKdRW,
        /// <summary>
        /// Values 6 to 9, 25 to 27 and 46 to 50 are never assigned. A cast from one of those
        /// numbers gives an unnamed eVALUETYPE rather than a compile error.
        /// </summary>
        u32TstForceGaugeR
    }


    // List of valid commands sent to controller

    // ReSharper disable once InconsistentNaming
    internal enum eCMDGETINFOT95 : int
    {
        /// <summary>
        /// Info requests start at 0x04C0. CMDGETFLUIDIZEDBEDDATA is the 38th member (0x4E5), and
        /// the image station members after it continue at 0x4E6 to 0x4E8.
        /// </summary>
        CMDGETINFO95 = 0x04C0,
        CMDGETSLOTID,
        CMDGETT95INFO1,
        CMDGETT95INFO2,
        CMDGETT95INFO3,
        CMDGETLNP95INFO,
        CMDGETMOTSLOTINFO1,
        CMDGETMOTSLOTINFO2,
        CMDGETDSCSLOTINFO1,
        CMDGETDSCSLOTINFO2,
        CMDGETVACSLOTINFO1,
        CMDGETVACSLOTINFO2,
        CMDGETTSTSLOTINFO1,
        CMDGETTSTSLOTINFO2,
        CMDGETDTCSLOTINFO1,
        CMDGETDTCSLOTINFO2,
        CMDGETVTOSLOTINFO1,
        CMDGETVTOSLOTINFO2,
        CMDGETRS232SLOTINFO1,
        CMDGETRS232SLOTINFO2,
        CMDGETCSSMOTSLOTINFO1,
        CMDGETCSSMOTSLOTINFO2,
        CMDGETRHINFO1,
        CMDGETRHINFO2,
        CMDGETHUMINFO1,
        CMDSENDLINKPADINFO,
        CMDPRGLINKPADINFO,
        CMDGETSTAGEGROUP,
        CMDGETALLLINKPADINFO,
        CMDGETDLLCONFIGS,
        CMDGETCORR95INFO,
        CMDGETJOYSTICKINFO1,
        CMDGETJOYSTICKCOUNT,
        CMDGETHARDWAREINFO,
        CMDGETJOYSTICKINFO2,
        CMDGETFLUIDIZEDBEDINFO1,
        CMDGETFLUIDIZEDBEDINFO2,
        CMDGETFLUIDIZEDBEDDATA,

        /// <summary>
        /// Image Station: 
        /// </summary>
        CMDGETIMAGSTATINFO,
        /// <summary>
        /// Image Station: 
        /// </summary>
        CMDIMGSTATGETFOCUSMOTORINFO,
        /// <summary>
        /// Image Station: 
        /// </summary>
        CMDIMGSTATGETARMMOTORINFO,
    }


    // ReSharper disable once InconsistentNaming
    internal enum eCMDIMGSTATION : int
    {
        /// <summary>
        /// Image station codes start at 0x0650 and run to CMDIMGSTATSETARMPOSN at 0x0654. This
        /// block sits above the 0x0600 programming block and below nothing else shown.
        /// </summary>
        CMDIMGSTATGETSTATUS = 0x0650,
        CMDIMGSTATSETCHANNEL,
        CMDIMGSTATSETBGHT,
        CMDIMGSTATFOCUSPOSN,
        CMDIMGSTATSETARMPOSN
    }

    // ReSharper disable once InconsistentNaming
    internal enum eCMDIDPROGT95 : int
    {
        /// <summary>
        /// Codes in this enum start at 0x0600. The implicit members run to CMDCALVTO at 0x60D.
        /// CMDSETSTAGEPID is pinned at 0x610, so 0x60E and 0x60F are unassigned.
        /// </summary>
        CMDSETSTAGEINFO = 0x0600,
        CMDSETMAININFO,
        CMDSETMODINFO,
        CMDSETLNP95INFO,
        CMDSETLINKPADINFO,
        CMDSETVACCABLEINFO,
        CMDSETDSCCABLEINFO,
        CMDSETMOTCABLEINFO,
        CMDSETTSTCABLEINFO,
        CMDSETDTCCABLEINFO,
        CMDCALT95MAIN,
        CMDCALDTC,
        CMDCALTST,
        ///<summary>
        /// 
        ///            CMDCALVTO
        ///            (
        ///            f32 RefOneADValue  DC Value for +45 degrees
        ///            f32 RefTwoADValue  DC Value for 0 degrees
        ///            )
        ///            
        ///</summary>
        CMDCALVTO,
        ///<summary>
        /// 
        ///             Write PID values to the controller
        ///             (
        ///             f32 Prop        New Value
        ///             f32 Int         New Value
        ///             f32 Deriv       New Value
        ///             )
        ///            
        ///</summary>
        CMDSETSTAGEPID = 0x0600 + 0x10,
        ///<summary>
        /// 
        ///             Read PID values to the controller
        ///             (
        ///             f32 Prop        Present Value
        ///             f32 Int         Present Value
        ///             f32 Deriv       Present Value
        ///             )
        ///            
        ///</summary>
        CMDGETSTAGEPID,
        /// <summary>
        /// Continues from CMDGETSTAGEPID at 0x611, so CMDCALMOTOR is 0x612 and CMDGETVACPID on the
        /// line above the explicit value is 0x618.
        /// </summary>
        CMDCALMOTOR,
        CMDCALDSC,
        CMDCALVAC,
        CMDSETLNPPID,
        CMDGETLNPPID,
        CMDSETVACPID,
        CMDGETVACPID,
        /// <summary>
        /// The explicit value is 0x61A, one past CMDGETVACPID at 0x618, so 0x619 is left
        /// unassigned. Members after this continue from 0x61A, so removing the explicit value would
        /// shift every later code down by one.
        /// </summary>
        CMDSETRS232CABLEINFO = 0x0600 + 0x10 + 0x0A,
        CMDSETRHMIXPID,
        CMDGETRHMIXPID,
        CMDSETHEATERPWM,
        CMDGETUNITTYPE,
        CMDSETTSTPID,
        CMDGETSTPID,
        CMDSETPRESSZERO,

        /// <summary>
        /// The blank line does not break the numbering, so CMDRHCABLE follows CMDSETPRESSZERO
        /// (0x621) as 0x622.
        /// </summary>
        CMDRHCABLE,
        CMDSETCSSSTAGE,
        CMDSETCSSCABLEINFO,

        /// <summary>
        /// The last implicit value here is 0x625, which stays below the 0x0650 base of
        /// eCMDIMGSTATION. Appending more than 42 members would run into that range.
        /// </summary>
        CMDSETHUMCABLEINFO
    }
}
