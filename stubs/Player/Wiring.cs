// Stands in for the links a saved scene or prefab holds: each null GameObject or component field of a game script gets an object made for it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Wiring
{
	// Fields the code fills itself when they are null, so a made-up object would be wrong.
	static readonly HashSet<string> s_Skip = new HashSet<string> { "UIViewport.sourceCamera" };

	/// <summary>
	/// Host.OnBuilt: for every game script under root (the game's own assembly only), each null
	/// serialized field (public, or [SerializeField]) of type GameObject or a component, and each
	/// null element of such an array the script already sized, gets a new child object named after
	/// the field (array elements "field[i]") carrying that component.
	/// </summary>
	public static void Wire(GameObject root)
	{
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		Collect(root.transform, scripts);
		foreach (MonoBehaviour script in scripts)
			WireScript(script);
	}

	static void Collect(Transform trs, List<MonoBehaviour> scripts)
	{
		foreach (MonoBehaviour script in trs.gameObject.GetComponents<MonoBehaviour>())
			if (script.GetType().Assembly == typeof(GameControl).Assembly)
				scripts.Add(script);
		for (int i = 0; i < trs.childCount; i++)
			Collect(trs.GetChild(i), scripts);
	}

	static void WireScript(MonoBehaviour script)
	{
		for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!IsSerialized(field) || s_Skip.Contains(type.Name + "." + field.Name))
					continue;

				Type fieldType = field.FieldType;
				if (fieldType.IsArray)
				{
					Array array = field.GetValue(script) as Array;
					if (array == null || !IsLinkType(fieldType.GetElementType()))
						continue;
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null)
							array.SetValue(Make(script, field.Name + "[" + i + "]", fieldType.GetElementType()), i);
				}
				else if (IsLinkType(fieldType) && field.GetValue(script) == null)
				{
					field.SetValue(script, Make(script, field.Name, fieldType));
				}
			}
		}
	}

	static bool IsSerialized(FieldInfo field)
	{
		if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly || field.IsLiteral)
			return false;
		if (field.IsPublic)
			return true;
		foreach (object attribute in field.GetCustomAttributes(false))
			if (attribute.GetType().Name == "SerializeField")
				return true;
		return false;
	}

	static bool IsLinkType(Type type)
	{
		return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
	}

	static object Make(MonoBehaviour owner, string strName, Type type)
	{
		GameObject obj = new GameObject(strName);
		obj.transform.parent = owner.transform;
		obj.transform.localPosition = Vector3.zero;
		if (type == typeof(GameObject))
			return obj;
		if (type == typeof(Transform))
			return obj.transform;
		return obj.AddComponent(type);
	}
}
