/// <summary>
/// Holds one item for a sort key (an anonymous-type wrapper).
/// </summary>
public class cvh<T>
{
	public T x;

	public cvh(T x)
	{
		this.x = x;
	}
}
