/*
 * Data holder for one signed 16-bit value.
 */
using System;

namespace Zebra.NGE.API
{
	public class Value
    {
        public Int16 value;
	}
}
