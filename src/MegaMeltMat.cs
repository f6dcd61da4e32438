using UnityEngine;

public enum MegaMeltMat
{
	Ice,	// use inbuilt ice
	Glass,	// use inbuilt glass
	Jelly,	// use inbuilt jelly
	Plastic,// use inbuilt plastic
	Custom,	// use own
}
