/*
 * Response with two integer fields, SR and SSR.
 */
using UnityEngine;

public class APIResponseGachaStepUpLoopCount : APIResponseBase 
{
	public int SR;///確定SR
	public int SSR;///確定SSR
}
