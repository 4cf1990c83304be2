/// <summary>
/// The chapter detail screen's state: the chapter last headed by the story's {q} tag.
/// </summary>
public class UIDetail
{
	public static int chapter;
}
