/*
 * Tracks the checker's place on a dungeon's link nodes and moves it one node per Operate call,
 * when a steered link exists and moving is allowed. Nodes are added first, then events are
 * attached to them by index, then InitCurrent picks the starting node. Operate follows the current
 * node's link for ControlDirection and asks the dungeon module's checker to hop there.
 * Suspend/Continue and Ground/Liberalize are two separate gates, and both must be open for a move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CProto;
using Assets.GameLogic;

namespace Assets.GameLogic.GameModules.DungeonModule
{
    /// <summary>
    /// Where the checker stands on the dungeon's links: the link nodes of the scene, the events the server put on
    /// them, the current and last node, and the direction the player steers in.
    /// </summary>
    public class LinkState : IDisposable
    {
        private List<LinkNode> _nodes = new List<LinkNode>();
        private List<MapEvent> _events = new List<MapEvent>();
        private LinkNode _current;
        private LinkNode _last;
        /// <summary>
        /// Starts suspended, so Operate does nothing until Continue(true) runs.
        /// </summary>
        private bool _suspended = true;
        private bool _grounded;
        private int _visiblePlayers = -1;

        public int Entry { get; set; }

        public GameDefines.Dir ControlDirection { get; set; }

        public LinkNode Current
        {
            get { return _current; }
        }

        public LinkNode Last
        {
            get { return _last; }
        }

        public void Reset()
        {
            // Keeps the link nodes and the suspended flag; only events, position, grounding and
            // steering are cleared.
            _events.Clear();
            _current = null;
            _last = null;
            _grounded = false;
            ControlDirection = GameDefines.Dir.Center;
        }

        public void AddEvent(MapEvent e)
        {
            _events.Add(e);
        }

        public void ClearLinkNodes()
        {
            _nodes.Clear();
        }

        public void AddLinkNode(LinkNode node)
        {
            if (node != null)
            {
                _nodes.Add(node);
            }
        }

        /// <summary>Puts each event on the node it names.</summary>
        public void EmbodyAllEvents()
        {
            foreach (MapEvent e in _events)
            {
                // An event naming a node index past the list is skipped; a later event on the same
                // node replaces an earlier one.
                if (e.m_bNode < _nodes.Count)
                {
                    _nodes[e.m_bNode].Event = e;
                }
            }
        }

        public void InitCurrent()
        {
            // An Entry in range picks that node, otherwise node 0, or null when there are no
            // nodes; e.g. with three nodes and Entry 5, the first node is used.
            _current = Entry >= 0 && Entry < _nodes.Count ? _nodes[Entry] : (_nodes.Count > 0 ? _nodes[0] : null);
            _last = _current;
        }

        public Quaternion GetNodeRotation(LinkNode from, LinkNode to)
        {
            return Quaternion.LookRotation(to.transform.position - from.transform.position);
        }

        /// <summary>Moves the standing checker one node on in the steered direction, where a link leads there.</summary>
        public void Operate()
        {
            if (_suspended || _grounded || _current == null || ControlDirection == GameDefines.Dir.Center)
            {
                return;
            }
            LinkNode next = _current.GetLink(ControlDirection);
            if (next == null)
            {
                return;
            }
            // Last is updated before Current, so it holds the node just left.
            _last = _current;
            _current = next;
            Module().Checker.Hop(next, true);
        }

        static DungeonModule Module()
        {
            return Assets.Core.Module<DungeonModule>.Instance;
        }

        public void Suspend()
        {
            _suspended = true;
        }

        public void Continue(bool resume)
        {
            _suspended = !resume;
        }

        public void Ground()
        {
            _grounded = true;
        }

        public void Liberalize()
        {
            _grounded = false;
        }

        public void AdjustVisiblePlayer(int count)
        {
            _visiblePlayers = count;
        }

        public void Dispose()
        {
            _nodes.Clear();
            _events.Clear();
        }
    }
}
