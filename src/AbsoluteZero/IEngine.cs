/*
 * Declares the contract for a player that returns an int move for a Position, and an engine that
 * also reports principal variation, nodes and hash allocation.
 */
using System.Collections.Generic;

namespace AbsoluteZero
{
  interface IEngine : IPlayer
  {
    List<int> PrincipalVariation { get; }
    long      Nodes              { get; }
    int       HashAllocation     { get; set; }
  }

  interface IPlayer
  {
    string Name        { get; }
    bool   AcceptsDraw { get; }

    int  GetMove(Position position);
    void Stop();
    void Reset();
  }
}
