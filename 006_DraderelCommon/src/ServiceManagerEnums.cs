/*
 * Numeric codes for Windows service control. Access rights for the service control manager and for
 * services are combinable flags; start types, control codes, error severities and states are plain
 * enums.
 */
using System;

namespace Draderel.Common
{
	[Flags()]
	public enum ScmAccessRights
	{
		Connect = 1,
		CreateService = 2,
		EnumerateService = 4,
		Lock = 8,
		QueryLockStatus = 16,
		ModifyBootConfig = 32,
		StandardRightsRequired = 983040,
		/// <summary>
		/// 983103 is StandardRightsRequired (983040) plus 63, the sum of the six rights above.
		/// </summary>
		AllAccess = 983103
	}

	[Flags()]
	public enum ServiceAccessRights
	{
		QueryConfig = 1,
		ChangeConfig = 2,
		QueryStatus = 4,
		EnumerateDependants = 8,
		Start = 16,
		Stop = 32,
		PauseContinue = 64,
		Interrogate = 128,
		UserDefinedControl = 256,
		Delete = 65536,
		StandardRightsRequired = 983040,
		/// <summary>
		/// 983551 is 983040 plus 511, the sum of QueryConfig through UserDefinedControl; Delete
		/// (65536) already lies inside 983040.
		/// </summary>
		AllAccess = 983551
	}

	public enum ServiceBootFlag
	{
		Start = 0,
		SystemStart = 1,
		AutoStart = 2,
		DemandStart = 3,
		Disabled = 4
	}

	public enum ServiceControl
	{
		Stop = 1,
		Pause = 2,
		Continue = 3,
		Interrogate = 4,
		Shutdown = 5,
		ParamChange = 6,
		NetBindAdd = 7,
		NetBindRemove = 8,
		NetBindEnable = 9,
		NetBindDisable = 10
	}

	public enum ServiceError
	{
		Ignore = 0,
		Normal = 1,
		Severe = 2,
		Critical = 3
	}

	public enum ServiceState
	{
		/// <summary>
		/// Unknown and NotFound fall outside the range 1 to 7.
		/// </summary>
		Unknown = -1,
		NotFound = 0,
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7
	}
}
