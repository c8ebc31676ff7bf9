using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests() => Engine.Clear();

	[Fact]
	public void ReturnShowsSuccessOnceForThePlayer()
	{
		var dialog = new GameObject("Success");
		dialog.SetActive(false);
		new GameObject("Canvas") { tag = "Canvas" }.AddComponent<UIScript>().SuccessDialog = dialog;
		var zone = new GameObject("Zone");
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<CameBackWithHarv>();
		var harvester = new GameObject("Harvester") { tag = "Player" };
		harvester.transform.position = new Vector3(0, 0, 5);
		harvester.AddComponent<BoxCollider>();
		Engine.Step(0.1f);
		Assert.False(dialog.activeSelf);
		harvester.transform.position = new Vector3(0, 0, 0);
		Engine.Step(0.1f);
		Assert.True(dialog.activeSelf);
	}
}
