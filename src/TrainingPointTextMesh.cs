using UnityEngine;

/// <summary>
/// Shows the training points (the text UITextUpdater.UpdateTrainingPoint shows), kept current the
/// way GameMoneyTextMesh keeps the money.
/// </summary>
public class TrainingPointTextMesh : TextMeshUpdater
{
	protected override string GetMeshTextString()
	{
		return GameEventHandler.GetTrainingPointString(SaveData.GetUpgrade(), Constants.instance._statusTotalPointMax);
	}

	protected override void SetCurrentUpdater()
	{
		// Registers this text as the current training point display so it can be updated.
		if (null != GUIEventHandler.instance)
			GUIEventHandler.instance.curTrainingPoint = this;
	}
}
