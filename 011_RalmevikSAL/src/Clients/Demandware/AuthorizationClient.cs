/*
 * Declares the Demandware authorization client as a partial class; this part holds a configuration
 * field and a parameterless constructor that passes shopURL and 180 to the DemandwareClient base.
 */
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Runtime.CompilerServices;
using Flurl;
using Flurl.Http;
using Ralmevik.DTO;
using Ralmevik.DTO.Demandware;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Demandware;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace Ralmevik.SAL.Clients.Demandware
{
    public partial class AuthorizationClient : DemandwareClient, IAuthorizationClient
    {
        private IEnvironmentConfig _configuration;

        /// <summary>
        /// Does nothing beyond the base call; how shopURL and 180 are used is settled in
        /// DemandwareClient.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthorizationClient()
            : base(shopURL, 180)
        {

        }
    }
}
