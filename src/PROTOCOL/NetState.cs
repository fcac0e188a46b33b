namespace PROTOCOL
{
	// Link state of NetBase: set to Connecting by IssueConnect, then Connected or Failed by the join and leave callbacks.
	public enum NetState
	{
		Standby,
		Connecting,
		Connected,
		Failed,
	}
}
