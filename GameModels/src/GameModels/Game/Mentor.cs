/*
 * Mentor holds identity data plus a Quotes array that the constructor always sizes to two; the
 * array cannot be replaced, but its elements can be. MissionMentorData links a mission to a mentor
 * by type and id, with Name and Capital null until set.
 */
using System;

namespace GameModels.Game
{
    [Serializable]
    public class Mentor
    {
        public Mentor()
        {
            Quotes = new uint[2];
        }

        public string Id { get; set; }

        public int ClientId { get;set; }

        public string Name { get; set; }

        public uint[] Quotes { get; private set; }
    }
    public class MissionMentorData
    {
        public MissionMentorData(MentorTypes type, string id)
        {
            this.MentorType = type;
            this.MentorId = id;
            this.Name = null;
            this.Capital = null;
        }

        public MentorTypes MentorType { get; private set; }

        public string MentorId { get; private set; }

        public String Name { get; set; }
        public ulong? Capital { get; set; }
    }
}
