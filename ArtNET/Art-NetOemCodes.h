// Art-Net OEM codes, one #define a line, read by ArtNET.OEMCodes from beside the exe.
#define OemLightDesk 0x0000 // Manufacturer: lightdesk.example ProductName: LightDesk NumDmxIn: 1 NumDmxOut: 4 DmxPortPhysical: n RdmSupported: n SupportEmail:  SupportName:  CoWeb: lightdesk.example
