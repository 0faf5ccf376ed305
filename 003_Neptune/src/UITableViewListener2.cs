/// <summary>
/// Optional second part of a table view's source, for rows of differing height.
/// </summary>
public interface UITableViewListener2
{
	int HeightForRowAtIndexPath(int index);
}
