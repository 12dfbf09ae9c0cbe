/*
 * Web rating manager that adds nothing to the base AVRatingsManager.
 */
using UnityEngine;

public class AVRatingsManagerWeb : AVRatingsManager
{
}
