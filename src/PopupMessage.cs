using UnityEngine;
using System;

/// <summary>
/// A message popup; whoever opens it sets what each of its buttons does.
/// </summary>
public class PopupMessage : MonoBehaviour
{
	public UILabel labelMessage;

	public Action functionButtonYes;
	public Action functionButtonNo;
	public Action functionButtonOk;
}
