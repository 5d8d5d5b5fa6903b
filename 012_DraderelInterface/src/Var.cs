/*
 * Holds a string value, its GUIType and its dropdown choices, and converts implicitly to the value
 * string.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Interface
{
	public class Var
	{
		private readonly List<string> dropdownValues;

		public Var()
		{
			dropdownValues = new List<string>();
		}

		public string Value { get; set; }
		public GUIType Type { get; set; }

		public static implicit operator string(Var var)
		{
			return var.Value;
		}

		public List<string> DropdownValues
		{
			get { return dropdownValues; }
			// Assigning a list appends its items to the existing list instead of replacing it.
			set { dropdownValues.AddRange(value); }
		}
	}
}
