/*
 * Static delegate slots, null until assigned, for a progress HUD, messages and alerts; their
 * parameter shapes fit iOSWrapper's HUD and AlertView functions.
 */
using System;
using UnityEngine;

public class PJUtils : MonoBehaviour
{
	public static Action ShowProgressHUD = null;
   	public static Action	HideProgressHUD = null;
   	public static Action <string, string, string> ShowMessage = null;
   	public static Action <string, string, string, string, string, string> ShowAlert = null;
}
