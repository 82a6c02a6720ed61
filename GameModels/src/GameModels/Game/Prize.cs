/*
 * Describes a prize by type, prize type, minimum requirement and amount; Id can only be set inside
 * the class.
 */
using System;

namespace GameModels.Game
{
    public class Prize
    {
        

        public Guid Id { get; private set; }
        public string Type { get; set; }
        public string PrizeType { get; set; }
        public int MinimumRequirement { get; set; }

        public uint Amount { get; set; }
    }
}
