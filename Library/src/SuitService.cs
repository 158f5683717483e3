/*
 * Reads every row mapped by Suits through a caller-supplied Supabase client and exposes the result
 * through ISuitService.
 */
using System;
using System.Collections.Generic;
using Supabase;
using Library.Models;
using System.Threading.Tasks;


namespace Library
{
    public interface ISuitService
    {
        Task<List<Suits>> GetAllSuitsAsync();
    }

    public class SuitService : ISuitService
    {
        private readonly Supabase.Client _client;
        public SuitService(Supabase.Client client)
        {
            _client = client;
        }
        /// <summary>
        /// Returns an empty list rather than null when the response or its Models is null.
        /// </summary>
        public async Task<List<Suits>> GetAllSuitsAsync()
        {
            var response = await _client.From<Suits>().Get(); 
            if (response != null && response.Models != null)
            {
                return response.Models; 
            }
            return new List<Suits>(); 
        }
    }
}
