/*
 * Generic tree node holding a value and a mutable child list. Visit walks depth-first, calling the
 * visitor on a node before its children, in list order.
 */
using System;
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    public class Node<T>
    {
        public T Value { get; private set; }
        public List<Node<T>> Children { get; private set; }

        public Node(T value)
        {
            this.Value = value;
            this.Children = new List<Node<T>>();
        }

        public void Visit(Action<T> visitor)
        {
            visitor(this.Value);
            this.Children.ForEach(n => n.Visit(visitor));
        }

        public override string ToString()
        {
            return Value + "(" + Children.Implode(", ") + ")";
        }
    }
}
