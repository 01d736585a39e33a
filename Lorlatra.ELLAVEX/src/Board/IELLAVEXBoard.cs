using Lorlatra.ELLAVEX.Models;
using System;
using System.Collections.Generic;
using Lorlatra.ELLAVEX;

using System.Threading.Tasks;
using Lorlatra.Layout.Models;

namespace Lorlatra.ELLAVEX.Board
{
    /// <summary>
    /// Contract for one connected board; reads return a CvResult wrapping the value, while writes,
    /// lock and unlock return only a success flag.
    /// </summary>
    public interface IELLAVEXBoard
    {
        /// <summary>
        /// Restarts the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<bool>> Reset();

        /// <summary>
        /// Gets the flash counter of the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<int>> GetBoardFlashCounter();

        /// <summary>
        /// Reads the adress of the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<UInt16>> ReadAddress();

        /// <summary>
        /// Reads the sencetivity of the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<byte>> ReadSencetivity();

        /// <summary>
        /// Reads the input count of the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<byte>> ReadInputCount();

        /// <summary>
        /// Writes the input count of the board
        /// </summary>
        /// <param name="inputCount"></param>
        /// <returns></returns>
        Task<Boolean> WriteInpoutCount(byte inputCount);

        /// <summary>
        /// Writes the sencetivity of the board
        /// </summary>
        /// <param name="sencetivity"></param>
        /// <returns></returns>
        Task<bool> WriteSencitivity(byte sencetivity);

        /// <summary>
        /// Writes the adress of the board
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        Task<Boolean> WriteAddress(UInt16 address);

        /// <summary>
        /// Verifies the lock status on the board
        /// </summary>
        /// <returns></returns>
        Task<CvResult<bool>> GetLockStatus();

        /// <summary>
        /// Gets the information about the protocol, if it is true it means
        /// the loconet is selected
        /// </summary>
        /// <returns>True if lobonet false if Lorlatra v2</returns>
        Task<CvResult<bool>> GetProtocolType();

        /// <summary>
        /// Locks the board
        /// </summary>
        /// <returns></returns>
        Task<bool> Lock();

        /// <summary>
        /// Unlocks the board
        /// </summary>
        /// <returns></returns>
        Task<bool> UnLock();

        /// <summary>
        /// Writes the macros description
        /// </summary>
        /// <param name="macrosModel"></param>
        /// <returns></returns>
        Task<bool> WriteMacros(MacrosModel macrosModel);

        /// <summary>
        /// Reads the macros at specific memory position
        /// </summary>
        /// <param name="Section">Memory location</param>
        /// <param name="locomotiveEnters"></param>
        /// <returns></returns>
        Task<MacrosModel> ReadMacros(UInt16 Section, bool locomotiveEnters = true);

        /// <summary>
        /// Gets the complete list of macros on the board
        /// </summary>
        /// <returns></returns>
        Task<IList<MacrosModel>> ReadMacrosList();
    }
}
