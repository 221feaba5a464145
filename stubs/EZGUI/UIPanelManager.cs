// Stand-in for the EZ GUI asset's UIPanelManager: only the ways a panel can be brought in or dismissed.
public static class UIPanelManager
{
	public enum SHOW_MODE
	{
		BringInForward,
		DismissBack
	}
}
