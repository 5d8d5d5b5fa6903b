/*
 * Generic tree node holding a value and a list of children. Visit walks the tree depth-first in
 * pre-order: it calls the visitor on this node's value, then recurses into each child in list
 * order. ToString renders the subtree as nested parentheses.
 */
using System;
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Interface
{
    public class Node<T>
    {
        public T Value { get; private set; }
        public List<Node<T>> Children { get; private set; }

        public Node(T value)
        {
            Value = value;
            Children = new List<Node<T>>();
        }

        public void Visit(Action<T> visitor)
        {
            visitor.Invoke(Value);

            foreach (Node<T> child in Children)
            {
                child.Visit(visitor);
            }
        }

        public override string ToString()
        {
            return Value + "(" + Children.Implode(", ") + ")";
        }
    }
}
