/// <summary>
/// Holds one item for a sort key.
/// </summary>
public class SortWrapper<T>
{
	public T item;

	public SortWrapper(T item)
	{
		this.item = item;
	}
}
