/// <summary>
/// Holds one item for a sort key (an anonymous-type wrapper).
/// </summary>
public class CompareValueLargest<T>
{
	public T x;

	public CompareValueLargest(T x)
	{
		this.x = x;
	}
}
