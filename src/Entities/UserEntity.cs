using System;

namespace Entities
{
    /// <summary>
    /// The signed-in user as EnvironmentVars keeps it; the larger program's user entity, of which
    /// this library reads no member.
    /// </summary>
    public class UserEntity
    {
    }
}
