/// <summary>
/// Holds one item, for sorting a list of items through LINQ by a key read off x.
/// </summary>
public class cvh<T>
{
	public T x;

	public cvh(T _x)
	{
		x = _x;
	}
}
