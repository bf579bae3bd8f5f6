using System.IO;
using UnityEngine;
using Xunit;

public class SettingTests
{
	/// <summary>Setting reads Platform/buildinfo, made with the project's own Zml.XmlToZml, through Resources; an empty
	/// element written self-closing leaves the elements after it where they are.</summary>
	[Fact]
	public void ReadsEncryptedBuildInfoThroughResources()
	{
		string dir = Path.Combine(Path.GetTempPath(), "setting-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Platform"));
		string xml = Path.Combine(dir, "buildinfo.xml");
		File.WriteAllText(xml, "<setting><build><version>1.2</version></build><flurry/><game><money>300</money></game></setting>");
		Zml.XmlToZml(xml, Path.Combine(dir, "Platform", "buildinfo.bytes"));
		Engine.Reset();
		Engine.resourcesPath = dir;
		Setting.Clear();

		Assert.Equal("1.2", Setting.instance.GetStringValue("/setting/build/version"));
		Assert.Equal(300, Setting.instance.GetIntValue("/setting/game/money"));
		Assert.Equal("", Setting.instance.GetStringValue("/setting/build/app_id"));
		Setting.Clear();
	}
}
