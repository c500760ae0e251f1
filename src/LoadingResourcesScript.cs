/*
 * Empty MonoBehaviour; its Start and Update hooks run without effect.
 */
using UnityEngine;

public class LoadingResourcesScript : MonoBehaviour 
{
	void Start ()
	{

	}
	
	void Update ()
	{
	
	}
}
