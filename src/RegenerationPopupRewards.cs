
/// <summary>
/// Sets the shared reward display, then labels the generation the player just reached.
/// </summary>
public class RegenerationPopupRewards : BasePopupRewards
{
	public UILabel generationLabel;

	public void setInfo (BaseReward reward, int newGeneration)
	{
		setReward(reward);
		generationLabel.text = string.Format(Localization.Get("0000 General - Generation 2"), newGeneration);
	}
}
