/*
 * Keeps a singly linked ring in which Last.Next always points back to First. It can be built from
 * a sequence, shortened from the tail and walked once round.
 */
using System.Collections.Generic;

namespace EvdaRen.CommonFunc
{
    /// <summary>
    /// 环形链表节点
    /// </summary>
    public class LoopListNode<T>
    {
        /// <summary>
        /// 节点值
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// 下一节点，尾节点的下一节点为首节点
        /// </summary>
        public LoopListNode<T> Next { get; set; }
    }

    /// <summary>
    /// 环形链表（尾节点接回首节点）
    /// </summary>
    public class LoopList<T>
    {
        /// <summary>
        /// 首节点
        /// </summary>
        public LoopListNode<T> First { get; private set; }

        /// <summary>
        /// 尾节点
        /// </summary>
        public LoopListNode<T> Last { get; private set; }

        /// <summary>
        /// 节点数
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 按顺序由集合构造环形链表
        /// </summary>
        public LoopList(IEnumerable<T> values)
        {
            foreach (T value in values)
            {
                LoopListNode<T> node = new LoopListNode<T>() { Value = value };
                if (First == null)
                {
                    First = node;
                }
                else
                {
                    Last.Next = node;
                }
                Last = node;
                // Re-closing the ring after each append keeps Last.Next equal to First, so a
                // one-node list points to itself.
                Last.Next = First;
                Count++;
            }
        }

        /// <summary>
        /// 移除尾节点
        /// </summary>
        public void RemoveLast()
        {
            // A list of one or zero nodes becomes empty, so calling this on an empty list does
            // nothing harmful.
            if (Count <= 1)
            {
                First = null;
                Last = null;
                Count = 0;
                return;
            }
            // Having no back links, the list must walk from First to the node before Last, so
            // removal costs one pass over the list.
            LoopListNode<T> node = First;
            while (node.Next != Last)
            {
                node = node.Next;
            }
            node.Next = First;
            Last = node;
            Count--;
        }

        /// <summary>
        /// 从首节点起依次取得全部节点
        /// </summary>
        public IEnumerable<LoopListNode<T>> GetNodes()
        {
            LoopListNode<T> node = First;
            // Iteration is bounded by Count, not by a null Next, because the ring never ends. An
            // empty list yields nothing.
            for (int i = 0; i < Count; i++)
            {
                yield return node;
                node = node.Next;
            }
        }
    }
}
