// EvmeTiaNode is the former name of CryIdNode, still used by DhtServer.
global using EvmeTiaNode = LordaNix.CryIdNode;
