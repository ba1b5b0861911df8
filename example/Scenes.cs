using System;
using UnityEngine;
using UnityHost;

/// <summary>
/// The game's four scenes, registered with the engine stand-in under the names the code loads.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		if(Engine.Scenes.Contains("Login"))
			return;
		Engine.RegisterScene("Login", LoginScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("Loading", LoadingScene.Build);
		Engine.RegisterScene("Occlution_test v4", GameScene.Build);
	}
	
	/// <summary>
	/// A new object, under parent when one is given, with these components in this order.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent;
		foreach(Type t in components)
			go.AddComponent(t);
		return go;
	}
	
	/// <summary>
	/// An object with a renderer and a box collider on a layer, at a local position.
	/// </summary>
	public static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, int layer)
	{
		GameObject go = Obj(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
		go.transform.localPosition = localPosition;
		go.GetComponent<BoxCollider>().size = size;
		go.layer = layer;
		return go;
	}
	
	/// <summary>
	/// A camera tagged MainCamera looking down +z from position.
	/// </summary>
	public static Camera MainCamera(string name, Vector3 position)
	{
		GameObject go = Obj(name, null, typeof(Camera), typeof(AudioListener));
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.GetComponent<Camera>();
	}
	
	public static Texture2D Texture(string name)
	{
		Texture2D t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}
}
