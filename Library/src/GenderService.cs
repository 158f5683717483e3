/*
 * Reads every row mapped by Gender through a caller-supplied Supabase client and exposes the
 * result through IGenderService.
 */
using System;
using System.Collections.Generic;
using Supabase;
using Library.Models;
using System.Threading.Tasks;


namespace Library
{
    public interface IGenderService
    {
        Task<List<Gender>> GetAllGendersAsync();
    }

    public class GenderService : IGenderService
    {
        private readonly Supabase.Client _client;
        public GenderService(Supabase.Client client)
        {
            _client = client;
        }
        /// <summary>
        /// Returns an empty list rather than null when the response or its Models is null, so
        /// callers can iterate without null checks.
        /// </summary>
        public async Task<List<Gender>> GetAllGendersAsync()
        {
            var response = await _client.From<Gender>().Get(); 
            if (response != null && response.Models != null)
            {
                return response.Models; 
            }
            return new List<Gender>(); 
        }
    }
}
