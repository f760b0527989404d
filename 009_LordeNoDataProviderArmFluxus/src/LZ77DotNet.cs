using System;
using System.IO;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Read files compressed with the LZ77DotNet compression.
    /// </summary>
    /// <remarks>
    /// This class is based on a Java implementation.
    /// </remarks>
    public static class LZ77DotNet
    {
        /// <value>200</value>
        private const uint LZMaxOfsset = 200;
        // We need an unsigend constant

        /// <summary>
        /// Uncompresses the provided byte array into the stream.
        /// </summary>
        /// <param name="inData">The compressed byte array.</param>
        /// <param name="offsetInData">The start offset in the byte array where the byte stream starts.</param>
        /// <param name="outdata">The stream to hold the result.</param>
        public static void Uncompress(
            byte[] inData,
            int offsetInData,
            Stream outdata)
        {
            // outdata must support Seek and ReadByte, because back references are copied out of
            // output that has already been written.
            int availableBytes = inData.Length - offsetInData;
            
            if (availableBytes < 1)
                return;

            // The first byte is the key byte chosen by CompressFast. Every escape sequence starts
            // with it.
            byte waitingByte = inData[offsetInData];
            uint readFromIndex = (uint)(offsetInData + 1);

            // unsigned integers must be incremented, otherwise the loop or index
            // read/write comparison will never get true => neverending story.
            // So we rely on the compare operation and DO move the readFromIndex!
            do
            {
                byte bRead = inData[readFromIndex];
                readFromIndex++;

                if (bRead == waitingByte)
                {
                    // next byte is 0 => single sign found
                    if (inData[readFromIndex] == 0)
                    {
                        // for single sign we have to write it and move 
                        // the read pointer due to possibility of 2-bytes-signarure
                        outdata.WriteByte(waitingByte);
                        readFromIndex++;
                    }
                    // back reference
                    else
                    {
                        // 3-bytes signature, get two offset sizes
                        // move readFromIndex as well.
                        readFromIndex += ReadVarSize(out uint repeat, inData, readFromIndex);
                        readFromIndex += ReadVarSize(out uint offset, inData, readFromIndex);

                        // move write position to the copy position
                        for (int i = 0; i < repeat; i++)
                        {
                            try
                            {
                                // Offsets count back from the current end of the output. Copying
                                // one byte at a time lets a reference overlap its own output, e.g.
                                // offset 1 with repeat 5 writes the last byte five more times.
                                outdata.Seek((long)-offset, SeekOrigin.End);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            // read one byte from the source
                            byte b = (byte)outdata.ReadByte();
                            // move to end with 0 offset
                            outdata.Seek(0, SeekOrigin.End);
                            // place byte
                            outdata.WriteByte(b);
                        }
                    }
                }
                else
                {
                    // no match found, just write the byte found
                    outdata.WriteByte(bRead);
                }
            } while (readFromIndex < ((long)availableBytes + offsetInData));
        }

        private static readonly Source s_Log = new Source("DataProvider.LZ77DotNet");

        /// <summary>
        /// Compresses the byte array into the stream. This .NET implementation of the
        /// LZ77DotNet Compression stays close to the original C algorithm. Only some array
        /// operations have been modified and a managed Stream takes the place of the
        /// unmanaged byte[] containing the compression result.
        /// </summary>
        /// <param name="inData">byte[] to be compressed</param>
        /// <param name="outdata">stream to hold the output.</param>
        /// <returns>Compression result. on error false, true otherwise.</returns>
        public static bool CompressFast(
            byte[] inData,
            Stream outdata)
        {
            // speeding up compression
            // array for pointing the last occured index for a given byte pair combination
            uint[] prevIdxForComb = new uint[65536];
            int i;
            // uint.MaxValue marks a byte pair with no earlier occurrence. The match walk below
            // stops on it.
            for (i = 0; i < prevIdxForComb.Length; i++)
            {
                prevIdxForComb[i] = uint.MaxValue;
            }
            uint[] prevMatchIndex = new uint[inData.Length];

            // searching for all byte pair combinations
            uint iter, cur;
            // Builds a hash chain: prevMatchIndex[k] holds the previous position where the same
            // two-byte pair starts as at k, linked newest to oldest. For ABAB, prevMatchIndex[2]
            // is 0.
            for (iter = 0; iter < inData.Length - 1; iter++)
            {
                // index for a byte pair combination: bytes form A and B - AB
                cur = ((uint)inData[iter]) << 8 | inData[iter + 1];
                // pointing at the last known index because it is unknown for now
                uint lastIdx = prevIdxForComb[cur];
                // save the current index
                prevIdxForComb[cur] = iter;
                // link the current index to the last known index
                prevMatchIndex[iter] = lastIdx;
            }

            // just in case 
            prevMatchIndex[inData.Length - 1] = uint.MaxValue;

            // grab the most rarely occurring byte to take it as compression-key
            uint[] byteCounter = new uint[256];
            uint counter;
            for (counter = 0; counter < inData.Length; counter++)
            {
                byteCounter[inData[counter]]++;
            }

            // The rarest byte becomes the escape key, so few literals need the extra 0 byte. Ties
            // go to the lowest byte value.
            byte compressionKeyByte = 0;
            for (i = 0; i < 256; i++)
            {
                if (byteCounter[i] < byteCounter[compressionKeyByte])
                {
                    compressionKeyByte = (byte)i;
                }
            }

            // it is mandatory for the decompression to write the key first,
            // save the compression mark to the stream
            outdata.WriteByte(compressionKeyByte);

            uint curIndex = 0;
            try
            {
                uint bytesLeft = (uint)inData.Length;
                // Inputs of 3 bytes or fewer, and the tail left after this loop, are written as
                // literals by the remainder loop.
                while (bytesLeft > 3)
                {
                    uint basePos = curIndex;
                    // Starting at 3 keeps only matches of at least 4 bytes. The chain already
                    // guarantees the first two bytes match, which is why StringCompare starts at
                    // 2.
                    uint refLength = 3;
                    uint refOffset = 0;
                    uint refBase = prevMatchIndex[curIndex];
                    uint compareLen;

                    // loop through all indices with same byte pair signature
                    while (refBase != uint.MaxValue && (curIndex - refBase < LZMaxOfsset))
                    {
                        // select next pointer
                        uint j = refBase;
                        // shifting the base pointer by recent length
                        uint indBase = basePos + refLength;
                        // same for selected pointer
                        uint indOff = j + refLength;
                        // checking if these are still in the array
                        if (indBase < inData.Length && indOff < inData.Length)
                        {
                            // just a boost: comparing the 4th characters
                            if (inData[indBase] == inData[indOff])
                            {
                                // seek the offset
                                uint dist = curIndex - refBase;
                                // for the sake of high compression ratio, find the longest substring of target
                                uint uCmpLen = (bytesLeft < dist) ? bytesLeft : dist;
                                // get the length
                                compareLen = StringCompare(inData, basePos, j, 2, uCmpLen);
                                // reference longer than know? Save it!
                                if (compareLen > refLength)
                                {
                                    refLength = compareLen;
                                    refOffset = dist;
                                }
                            }
                        }
                        // move one step forward to target
                        refBase = prevMatchIndex[refBase];
                    }
                    //if long repeat or offset big than data size >24, we go for a repeat reference
                    if (refLength >= 8 || (refLength == 4 && refOffset <= 0x7F) ||
                        (refLength == 5 && refOffset <= 0x3FFF) || (refLength == 6 && refOffset <= 0x1FFFFF) || (refLength == 7 && refOffset <= 0xFFFFFFF))
                    {
                        outdata.WriteByte(compressionKeyByte);
                        //using dynamic sized size decriptors
                        WriteVarSize(refLength, outdata);
                        WriteVarSize(refOffset, outdata);
                        curIndex += refLength;
                        bytesLeft -= refLength;
                    }
                    else
                    {
                        byte curByte = inData[curIndex];
                        curIndex++;
                        // write directly without compression
                        outdata.WriteByte(curByte);
                        // A literal equal to the key is followed by 0, so the decoder doesn't read
                        // it as a reference.
                        if (curByte == compressionKeyByte)
                        {
                            outdata.WriteByte(0);
                        }
                        bytesLeft--;
                    }
                }

                // write the remainder
                for (; curIndex < inData.Length; curIndex++)
                {
                    if (inData[curIndex] == compressionKeyByte)
                    {
                        outdata.WriteByte(compressionKeyByte);
                        outdata.WriteByte(0);
                    }
                    else
                    {
                        outdata.WriteByte(inData[curIndex]);
                    }
                }
            }
            catch (Exception e)
            {
                s_Log.LogError(string.Format("Compressing data falied with exception {0}", e.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a variable size from the given data.
        /// </summary>
        /// <param name="result">Holds the variable size after the call.</param>
        /// <param name="data">Data holding the size.</param>
        /// <param name="startOffset">Array offset the reading should start.</param>
        /// <returns>size of the variable size in number of bytes. For definition see docs.</returns>
        private static uint ReadVarSize(
            out uint result,
            byte[] data,
            uint startOffset)
        {
            // Big-endian base-128: each byte adds its low 7 bits, and a set top bit means another
            // byte follows. 0x81 0x10 gives 1 * 128 + 16 = 144 with 2 bytes used, which the caller
            // adds to its read index.
            uint src = 0;
            uint bytesUsed = 0;
            byte b;
            do
            {
                b = data[startOffset];
                startOffset++;
                src = (src << 7) | (uint)((uint)b & 0x7F);
                bytesUsed++;
            } while ((b & 0x80) != 0);

            result = src;
            return bytesUsed;
        }

        /// <summary>
        /// This original algorithms is based on C++ STL string concept and uses the
        /// difference of iterators to get the length of two strings.
        ///
        /// Here is the original function:
        /// compare(const _Myt&amp; _X, const size_type _Off, size_type _N) const
        ///	{	// compare [_Off, _Off + _N) with _X
        ///		_DEBUG_POINTER(_Ptr);
        ///		_DEBUG_POINTER(_X._Ptr);
        ///		_Pr_if( this->_Mysize &lt; _Off );
        ///		_Pr_if( this-> _Mysize - _Off &lt; _N );
        ///		size_type _Num = this->_Mysize - _Off &lt; _N
        ///			? this->_Mysize - _Off : _N;
        ///		int _Ans = _Traits::compare(_Ptr + _Off,
        ///			_X._Ptr, _Num);
        ///		return (_Ans != 0 ? _Ans
        ///			: _Num &lt; _X._Mysize ? -1
        ///			: _Num &lt; this->_Mysize ? +1 : 0);
        ///	}
        ///
        /// Note that the original algorithm works on bytes, i.e. returns how many bytes are equal
        /// Off - the offset of a start point in the substring,
        /// _N - number of bytes to read from the main string,
        /// minlen - minium number of bytes to compare (usually 2 leading bytes)
        /// </summary>
        /// <param name="data">Raw byte data.</param>
        /// <param name="startIndex">Index where the source for comparison starts.</param>
        /// <param name="startIndex2">Index where the compare string starts.</param>
        /// <param name="minlen">Minimum number of expected equal bytes - speeds up the algorithm by about 33%.</param>
        /// <param name="maxlen">Maximum requested number of bytes to compare.</param>
        /// <returns>Number of bytes with equal value, positive on success, zero otherwise.</returns>
        private static uint StringCompare(
            byte[] data,
            uint startIndex,
            uint startIndex2,
            uint minlen,
            uint maxlen)
        {
            // The first minlen bytes are not checked, so callers must ensure they already match.
            // Counting stops at maxlen or at the first mismatch.
            uint iCount = minlen;
            while ((iCount < maxlen) && (data[startIndex + iCount] == data[startIndex2 + iCount]))
            {
                iCount++;
            }

            return iCount;
        }

        /// <summary>
        /// Writes the variable size head to the output stream.
        /// </summary>
        private static void WriteVarSize(
            uint x,
            Stream output)
        {
            uint _x;

            // find the number of 7 bit groups needed, starting with the largest
            _x = x >> 3;

            int i;
            for (i = 5; i >= 2; i--)
            {
                if ((_x & 0xFE000000) != 0)
                {
                    break;
                }

                _x = _x << 7;
            }

            // write from the most significant group, flagging all but the last one
            for (int r = i - 1; r >= 0; r--)
            {
                byte cur = (byte)((x >> (r * 7)) & 0x7F);
                if (r > 0)
                    cur |= 0x80;
                output.WriteByte(cur);
            }
        }
    }
}
