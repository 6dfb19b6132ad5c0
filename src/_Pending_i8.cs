// Temporary: declarations owned by branch i7; deleted when that branch is merged.
using UnityEngine;

public class MainCityController : IController
{
	private static MainCityController _self;
	public static MainCityController getInstance()
	{
		if (_self == null) _self = new MainCityController();
		return _self;
	}
	public void UnLoad()
	{
	}
	public void ShowModel()
	{
	}
	public int GetIndex()
	{
		return 0;
	}
}
