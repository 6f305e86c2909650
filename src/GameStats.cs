/*
 * A MonoBehaviour component whose Start and Update methods run no code.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;

public class GameStats : MonoBehaviour
{

	void Start()
	{
	}
	
	void Update()
	{
	}
}
