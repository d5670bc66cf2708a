using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Autenticação Bearer
    /// </summary>
    public sealed class AuthToken
    {
        public int Id { get; set; } //- Id do registo
        public int DeviceId { get; set; } //- Id do dispositivo
        public int OrganizationId { get; set; }
        public DateTime Created { get; set; } //- Data / Hora de criação deste token
        public DateTime Expiration { get; set; } // Data / Hora da expiração do token
        /// <summary>
        /// Authenticated and Message report the login outcome alongside the tokens, so a failed
        /// login also comes back in this shape.
        /// </summary>
        public String AccessToken { get; set; } //- Token de acesso
        public String RefreshToken { get; set; } //- Token de acesso renovado
        public bool Authenticated { get; set; } //- Se o utilizador foi autenticado com sucesso
        public String Message { get; set; }
    }
}
