*FVG25000, campitura piena
45, 0, 0, 0, 0.625
*FVG25001, ghiaione pietraia sabbie
0, 0, 0, 12.5, 25, 0, -25
*FVG25002, roccia
45, 0, 0, 0, 18.75
*FVG25003, serbatoio fabbricato rurale
45, 0, 0, 0, 12.5
*FVG25004, bosco di impianto frutteto
0, 0, 0, 62.5, 125, 0, -125
*FVG25005, vigneto
90, 0, 0, 62.5, 125, 37.5, -87.5
*FVG25006, industria serbatoio raffinerie
45, 0, 0, 0, 25
135, 0, 0, 0, 25
*FVG25007, maricoltura
0, 0, 0, 0, 50, 25, -25
90, 0, 0, 0, 50, 25, -25
*FVG25008, secca
0, 0, 0, 25, 50, 0, -50
*FVG25033, insieme edilizio
45, 0, 0, 0, 12.5
*FVG25034, edificato sparso
45, 0, 0, 0, 1.25
*FVG25035, industrie
45, 0, 0, 0, 12.5
135, 0, 0, 0, 12.5
*FVG25036, bosco di impianto frutteto
0, 0, 0, 62.5, 125, 0, -125
*FVG25037, vigneto
90, 0, 0, 62.5, 125, 37.5, -87.5
*FVG25038, ghiaione secca
0, 0, 0, 12.5, 25, 0, -25
*FVG25039, sabbie
0, 0, 0, 6.25, 12.5, 0, -12.5
*FVG25040, roccia
45, 0, 0, 0, 18.75
