/// <summary>
/// Shows the object only while stageId has no entry in StageTable.stageDataList.
/// </summary>
public class StageCloud : StageObjectBase
{
	public override void Refresh()
	{
		if(StageTable.stageDataList.ContainsKey(stageId))
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
