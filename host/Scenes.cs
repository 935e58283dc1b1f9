// The scene loaders, one for each scene name that Application.LoadLevel uses.
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("beginOption", BeginOption);
		Engine.RegisterScene("xuanche", Xuanche);
		Engine.RegisterScene("shopScene", ShopScene);
		Engine.RegisterScene("paihangbang", Paihangbang);
		Engine.RegisterScene("testScene", TestScene);
		Engine.RegisterScene("adunionDemo", AdunionDemo);
	}
}
