/*
 * Pairs a control name and a property name, both fixed once constructed, with a text that can be
 * replaced at any time; the two-argument constructor leaves the text as an empty string.
 */
using System;

namespace Draderel.Common
{
	public class ControlText
	{
		#region Felder
		private readonly string controlName = String.Empty;
		private readonly string property = string.Empty;
		private string text = string.Empty;
		#endregion
		#region Eigenschaften
		public string ControlName => controlName;
		public string Property => property;
		public string Text
		{
			get => text;
			set => text = value;
		}
		#endregion
		#region Konstruktoren
		public ControlText(string name, string property)
		{
			controlName = name;
			this.property = property;
		}
		public ControlText(string name, string property, string text) : this(name, property)
		{
			this.text = text;
		}
		#endregion
	}
}
