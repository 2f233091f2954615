*FVG05000, campitura piena
45, 0, 0, 0, 0.125
*FVG05001, ghiaione pietraia sabbie
0, 0, 0, 2.5, 5, 0, -5
*FVG05002, roccia
45, 0, 0, 0, 3.75
*FVG05003, serbatoio fabbricato rurale
45, 0, 0, 0, 2.5
*FVG05004, bosco di impianto frutteto
0, 0, 0, 12.5, 25, 0, -25
*FVG05005, vigneto
90, 0, 0, 12.5, 25, 7.5, -17.5
*FVG05006, industria serbatoio raffinerie
45, 0, 0, 0, 5
135, 0, 0, 0, 5
*FVG05007, maricoltura
0, 0, 0, 0, 10, 5, -5
90, 0, 0, 0, 10, 5, -5
*FVG05008, secca
0, 0, 0, 5, 10, 0, -10
*FVG05033, insieme edilizio
45, 0, 0, 0, 2.5
*FVG05034, edificato sparso
45, 0, 0, 0, 0.25
*FVG05035, industrie
45, 0, 0, 0, 2.5
135, 0, 0, 0, 2.5
*FVG05036, bosco di impianto frutteto
0, 0, 0, 12.5, 25, 0, -25
*FVG05037, vigneto
90, 0, 0, 12.5, 25, 7.5, -17.5
*FVG05038, ghiaione secca
0, 0, 0, 2.5, 5, 0, -5
*FVG05039, sabbie
0, 0, 0, 1.25, 2.5, 0, -2.5
*FVG05040, roccia
45, 0, 0, 0, 3.75
