public class CustomTeamsList
{
	// The team-sets list scene starts from this page and sort order.
	public static int page;
	public static int order;
}
