// Stand-in for the NGUI slider member the ability panels set: the top value the slider's label shows.
public partial class UISlider
{
	public float max;
}
