using System;
using UnityEngine;

namespace TouchControlsKit
{
	/// <summary><para>The axis is based on the virtual control OnTouchAxes.</para>
	/// <para>Allows you to invert the axis and disable/enable it.</para>
	/// <para>You are deny modify virtual axes from Input Manager window. This will cause an error warning.</para>
	/// </summary>
	[Serializable]
	public sealed class Axis
	{
		public bool inverse;
		
		public bool enabled = true;
		[SerializeField]
		private string name = string.Empty;
		
		public Axis(string m_Name)
		{
			name = (name == string.Empty) ? m_Name : name;
		}
		
		internal float value
		{ private set; get; }

		public string Name
		{
			set
			{
				// Empty or unchanged names are ignored, so the name can never be cleared.
				if (name == value || value == string.Empty) return;
				name = value;
			}
			get { return name; }
		}
		
		internal void SetValue(float m_value)
		{
			// Inversion is applied on write, so toggling inverse only affects the next SetValue.
			value = inverse ? -m_value : m_value;
		}
	}
}
