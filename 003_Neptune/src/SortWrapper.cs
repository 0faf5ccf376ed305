/// <summary>
/// Holds one item, for sorting a list of items through LINQ by a key read off item.
/// </summary>
public class SortWrapper<T>
{
	public T item;

	public SortWrapper(T _item)
	{
		item = _item;
	}
}
