using UnityEngine;

/// <summary>
/// Callback shapes shared by the game and registered with the script runtime in CSharpRoot.RegTypes.
/// </summary>
public delegate void VoidDelegate();
public delegate void GameObjectDelegate(GameObject go);
public delegate void StringDelegate(string str);
public delegate void ObjectDelegate(object obj);
public delegate void StringObjDelegate(string str, object obj);
public delegate void IntDelegate(int value);
public delegate void IntIntDelegate(int beAttackId, int _type);
