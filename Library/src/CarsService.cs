/*
 * Reads every row mapped by Cards through a caller-supplied Supabase client and exposes the result
 * through ICardService.
 */
using System;
using System.Collections.Generic;
using Supabase;
using Library.Models;
using System.Threading.Tasks;


namespace Library
{
    public interface ICardService
    {
        Task<List<Cards>> GetAllCardsAsync();
    }


    public class CarsService : ICardService
    {
        private readonly Supabase.Client _client;
        public CarsService(Supabase.Client client)
        {
            _client = client;
        }
        /// <summary>
        /// Returns an empty list rather than null when the response or its Models is null, so
        /// callers can iterate the result directly.
        /// </summary>
        public async Task<List<Cards>> GetAllCardsAsync()
        {
            var response = await _client.From<Cards>().Get(); 
            if (response != null && response.Models != null)
            {
                return response.Models; 
            }
            return new List<Cards>(); 
        }
    }
}
