// Stand-in for the storefront's customer JWTs: signed with a key made at start, carrying the
// customer id, iat and exp; checked on every call that needs a customer.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;

namespace Ralmevik.Backend
{
    public sealed class TokenService
    {
        private readonly SymmetricSecurityKey _key = new SymmetricSecurityKey(RandomNumberGenerator.GetBytes(32));
        private readonly JwtSecurityTokenHandler _handler = new JwtSecurityTokenHandler();
        private readonly HashSet<string> _revoked = new HashSet<string>();
        private readonly TimeSpan _lifetime;

        public TokenService(int minutes)
        {
            _lifetime = TimeSpan.FromMinutes(minutes <= 0 ? 30 : minutes);
        }

        public string Issue(string customerId, bool guest)
        {
            var now = DateTime.UtcNow;
            var claims = new List<Claim>
            {
                new Claim(JwtRegisteredClaimNames.Sub, customerId),
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString("N")),
                new Claim(JwtRegisteredClaimNames.Iat, new DateTimeOffset(now).ToUnixTimeSeconds().ToString(), ClaimValueTypes.Integer64),
                new Claim("auth_type", guest ? "guest" : "registered")
            };
            var token = new JwtSecurityToken("ralmevik-backend", "ralmevik-app", claims, now, now.Add(_lifetime),
                new SigningCredentials(_key, SecurityAlgorithms.HmacSha256));
            return _handler.WriteToken(token);
        }

        /// <summary>
        /// The customer id of a valid "Bearer ..." value. An absent, malformed, forged, revoked or
        /// expired token is a 401 fault.
        /// </summary>
        public string Validate(string authorization, out string tokenId)
        {
            tokenId = null;
            if (string.IsNullOrWhiteSpace(authorization) || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                throw new ShopFault(401, "InvalidAuthorizationHeaderException", "The request is missing a valid 'Authorization: Bearer' header.");
            }
            var raw = authorization.Substring("Bearer ".Length).Trim();
            try
            {
                var principal = _handler.ValidateToken(raw, new TokenValidationParameters
                {
                    IssuerSigningKey = _key,
                    ValidIssuer = "ralmevik-backend",
                    ValidAudience = "ralmevik-app",
                    ClockSkew = TimeSpan.Zero
                }, out var validated);
                var jwt = (JwtSecurityToken)validated;
                tokenId = jwt.Id;
                lock (_revoked)
                {
                    if (_revoked.Contains(tokenId))
                    {
                        throw new ShopFault(401, "InvalidAccessTokenException", "The token has been revoked.");
                    }
                }
                return jwt.Subject;
            }
            catch (SecurityTokenExpiredException)
            {
                throw new ShopFault(401, "ExpiredTokenException", "The token has expired.");
            }
            catch (ShopFault)
            {
                throw;
            }
            catch (Exception)
            {
                throw new ShopFault(401, "InvalidAccessTokenException", "The token is not valid.");
            }
        }

        public void Revoke(string tokenId)
        {
            if (tokenId == null)
            {
                return;
            }
            lock (_revoked)
            {
                _revoked.Add(tokenId);
            }
        }
    }
}
