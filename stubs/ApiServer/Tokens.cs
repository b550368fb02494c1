// Stands in for the product's web API: bearer tokens handed out at sign-in, kept for the run.
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace ApiServer
{
    public class Tokens
    {
        readonly ConcurrentDictionary<string, int> _memberIds = new ConcurrentDictionary<string, int>();

        public string Issue(Member m)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            _memberIds[token] = m.Id;
            return token;
        }

        public int? MemberId(string token) => _memberIds.TryGetValue(token, out var id) ? id : null;
    }
}
