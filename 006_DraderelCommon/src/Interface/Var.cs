/*
 * A value with a GUI type and dropdown choices, usable wherever a string is expected.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class Var
    {
        private readonly List<String> _dropdownValues;
        
        public Var()
        {
            _dropdownValues = new List<String>();
        }

        public string Value { get; set; }
        public GUIType Type { get; set; }
        public List<string> DropdownValues
        {
            get => _dropdownValues;
            // Assigning appends to the existing list instead of replacing it.
            set => _dropdownValues.AddRange(value);
        }
        
        public static implicit operator string(Var var) => var.Value;
    }
}
