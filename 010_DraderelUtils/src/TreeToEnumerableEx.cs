/*
 * Extension methods that flatten a tree into a lazy sequence in depth-first or breadth-first
 * order, given a function returning a node's children. Children adapts XmlNode.ChildNodes to that
 * function's shape.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Draderel.Utils
{
    public static class TreeToEnumerableEx
    {
        public static IEnumerable<T> AsDepthFirstEnumerable<T>(this T head, Func<T, IEnumerable<T>> childrenFunc)
        {
            yield return head;

            foreach (var node in childrenFunc(head))
                foreach (var child in node.AsDepthFirstEnumerable(childrenFunc))
                    yield return child;
        }

        public static IEnumerable<T> AsBreadthFirstEnumerable<T>(this T head, Func<T, IEnumerable<T>> childrenFunc)
        {
            yield return head;
            var last = head;
            // Breadth-first order comes from reading this method's own output as the queue. For A
            // with children B and C, and B with child D, the nested sequence yields A, B, C, D
            // while the outer loop expands them in that order. The walk ends when a node adds no
            // children and the last yielded node Equals it, meaning the queue is used up.
            foreach (var node in head.AsBreadthFirstEnumerable(childrenFunc))
            {
                foreach (var child in childrenFunc(node))
                {
                    yield return child;
                    last = child;
                }
                if (last.Equals(node))
                    yield break;
            }
        }

        public static IEnumerable<XmlNode> Children(this XmlNode current)
        {
            foreach (XmlNode node in current.ChildNodes)
            {
                yield return node;
            }
        }
    }
}
