/*
 * A typed snapshot value with its runtime type, plus availability and a localized name from the
 * base.
 */
using System;

namespace LordeNo.Contracts.Logic
{
	public interface ISnapProperty<T> : ISnapPropertyBase
	{
		T Value { get; }
		Type ValueType { get; }
	}
}
