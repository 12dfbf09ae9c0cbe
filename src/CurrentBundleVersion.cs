/*
 * Holds the bundle version as a single read-only static string.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
	public static readonly string version = "0.9.4";
}
