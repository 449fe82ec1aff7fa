/*
 * Hands out sequential stat ids. Field initializers run in textual order before the static
 * constructor body, so WalkSpeed is 0, RunSpeed 1, JumpHeight 2, MaxJumpCount 3, Example 4, and
 * UseSpeed, assigned in the constructor, 5.
 */
namespace Framework.StatSystem
{
    public static class StatType
    {
        public static readonly Id UseSpeed;
        public static readonly Id WalkSpeed = Allocate();
        public static readonly Id RunSpeed = Allocate();
        public static readonly Id JumpHeight = Allocate();
        public static readonly Id MaxJumpCount = Allocate();
        public static readonly Id Example = Allocate();

        private static int id;

        static StatType()
        {
            UseSpeed = Allocate();
        }

        public struct Id
        {
            internal Id(int value) { this.value = value; }
            public override string ToString() => value.ToString();
            int value;
        }

        private static Id Allocate() { return new Id(id++); }
    }
}
