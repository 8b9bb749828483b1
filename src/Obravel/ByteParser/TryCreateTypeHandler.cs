/*
 * Try-pattern delegate: reports whether a handler for the given Type was produced.
 */
using System;
using Obravel.ByteParser.DataTypes;

namespace Obravel.ByteParser
{
    public delegate bool TryCreateTypeHandler(Type type, out BaseDataType baseDataType);
}
